/*
 * Shortens the two roadmap calls to helpers that send no custom headers and return only the
 * deserialized body. Each awaits the full response and disposes it with using before returning, so
 * the request and response messages never reach the caller. Status and JSON errors from SendAsync
 * propagate as thrown.
 */
using System.Threading;
using System.Threading.Tasks;
using com.braratro.lorvelor.Models;

namespace com.braratro.lorvelor
{
    /// <summary>
    /// Extension methods for RoadmapOperations.
    /// </summary>
    public static partial class RoadmapOperationsExtensions
    {
        public static async Task<RoadmapListResponse> SearchAsync(this IRoadmapOperations operations, string lc, RoadmapSearch Filters, string apiToken = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var _result = await operations.SearchWithHttpMessagesAsync(lc, Filters, apiToken, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        public static async Task<RoadmapResponse> GetAsync(this IRoadmapOperations operations, string lc, int id, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var _result = await operations.GetWithHttpMessagesAsync(lc, id, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }
    }
}
