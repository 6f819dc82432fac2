/*
 * Give the favourites operations a shorter form that sends no custom headers and returns only the
 * deserialized body. Each helper awaits the full-response call and disposes that response with
 * using before handing back the body, so the caller never holds the HTTP messages. A failing
 * status or bad JSON still surfaces as the exception thrown by SendAsync, before the using block
 * is entered.
 */
using System.Threading;
using System.Threading.Tasks;
using com.braratro.lorvelor.Models;

namespace com.braratro.lorvelor
{
    /// <summary>
    /// Extension methods for MyBestOperations.
    /// </summary>
    public static partial class MyBestOperationsExtensions
    {
        public static async Task<ResponseObject> AddAsync(this IMyBestOperations operations, int id, string token, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var _result = await operations.AddWithHttpMessagesAsync(id, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        public static async Task<ResponseObject> RemoveAsync(this IMyBestOperations operations, int id, string token, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var _result = await operations.RemoveWithHttpMessagesAsync(id, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        public static async Task<MyBestResponse> GetAsync(this IMyBestOperations operations, string lc, string token, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var _result = await operations.GetWithHttpMessagesAsync(lc, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }
    }
}
