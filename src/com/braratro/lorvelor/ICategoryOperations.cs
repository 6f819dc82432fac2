/*
 * Contract for the category requests: the whole list in a language, or one category by id, each
 * giving the full HTTP response so callers can read headers as well as the typed body.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using com.braratro.lorvelor.Models;

namespace com.braratro.lorvelor
{
    /// <summary>
    /// Categorie (menu home, regioni, preferiti).
    /// </summary>
    public partial interface ICategoryOperations
    {
        Task<HttpOperationResponse<CategoryListResponse>> GetWithHttpMessagesAsync(string lc, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        Task<HttpOperationResponse<CategoryResponse>> Get1WithHttpMessagesAsync(string lc, int categoryId, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
