/*
 * Gives callers just the body of each category response: each method awaits the matching
 * WithHttpMessages call with no custom headers and disposes the HTTP response once its body has
 * been taken.
 */
using System.Threading;
using System.Threading.Tasks;
using com.braratro.lorvelor.Models;

namespace com.braratro.lorvelor
{
    /// <summary>
    /// Extension methods for CategoryOperations.
    /// </summary>
    public static partial class CategoryOperationsExtensions
    {
        public static async Task<CategoryListResponse> GetAsync(this ICategoryOperations operations, string lc, CancellationToken cancellationToken = default(CancellationToken))
        {
            // ConfigureAwait(false) resumes off the caller's context; the using disposes the
            // response, so only Body outlives it.
            using (var _result = await operations.GetWithHttpMessagesAsync(lc, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        public static async Task<CategoryResponse> Get1Async(this ICategoryOperations operations, string lc, int categoryId, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var _result = await operations.Get1WithHttpMessagesAsync(lc, categoryId, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }
    }
}
