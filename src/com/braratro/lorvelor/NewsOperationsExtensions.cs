/*
 * Shortens the news call: no custom headers are sent, the full response is disposed with using,
 * and only its body is returned, while errors from SendAsync pass through unchanged.
 */
using System.Threading;
using System.Threading.Tasks;
using com.braratro.lorvelor.Models;

namespace com.braratro.lorvelor
{
    /// <summary>
    /// Extension methods for NewsOperations.
    /// </summary>
    public static partial class NewsOperationsExtensions
    {
        public static async Task<NewsListResponse> GetByRoadMapAsync(this INewsOperations operations, string lc, int roadmapId, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var _result = await operations.GetByRoadMapWithHttpMessagesAsync(lc, roadmapId, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }
    }
}
