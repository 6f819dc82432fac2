/*
 * Returns only the body of a document request, awaiting the full call with no custom headers and
 * disposing the HTTP response after taking its Body.
 */
using System.Threading;
using System.Threading.Tasks;
using com.braratro.lorvelor.Models;

namespace com.braratro.lorvelor
{
    /// <summary>
    /// Extension methods for Doc.
    /// </summary>
    public static partial class DocExtensions
    {
        public static async Task<DocResponse> GetAsync(this IDoc operations, string lc, int id, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var _result = await operations.GetWithHttpMessagesAsync(lc, id, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }
    }
}
