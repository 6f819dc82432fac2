/*
 * Builds the category requests of the client: each method gives a route template, any custom
 * headers and the cancellation token to the client's SendAsync, which returns the whole HTTP
 * response with a typed body.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using com.braratro.lorvelor.Models;

namespace com.braratro.lorvelor
{
    /// <summary>
    /// Categorie (menu home, regioni, preferiti).
    /// </summary>
    public partial class CategoryOperations : IServiceOperations<LorvelordelloSpirito>, ICategoryOperations
    {
        public CategoryOperations(LorvelordelloSpirito client)
        {
            // Failing at construction lets every later call use Client with no null check.
            if (client == null)
            {
                throw new System.ArgumentNullException("client");
            }
            Client = client;
        }

        public LorvelordelloSpirito Client { get; private set; }

        public Task<HttpOperationResponse<CategoryListResponse>> GetWithHttpMessagesAsync(string lc, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Client.SendAsync<CategoryListResponse>(HttpMethod.Get, "api/{0}/category", null, customHeaders, cancellationToken, lc);
        }

        public Task<HttpOperationResponse<CategoryResponse>> Get1WithHttpMessagesAsync(string lc, int categoryId, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // lc and categoryId are passed after the token in the order of the template's {0} and
            // {1}.
            return Client.SendAsync<CategoryResponse>(HttpMethod.Get, "api/{0}/category/{1}", null, customHeaders, cancellationToken, lc, categoryId);
        }
    }
}
