/*
 * Gives access to roadmaps through two calls to the shared client's SendAsync: a search that posts
 * the filters as a JSON body, and a GET that reads one roadmap by id. Both put the token in the
 * query string under the name token, even though the search parameter is called apiToken.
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
    /// Roadmap (percorsi).
    /// </summary>
    public partial class RoadmapOperations : IServiceOperations<LorvelordelloSpirito>, IRoadmapOperations
    {
        public RoadmapOperations(LorvelordelloSpirito client)
        {
            if (client == null)
            {
                throw new System.ArgumentNullException("client");
            }
            Client = client;
        }

        public LorvelordelloSpirito Client { get; private set; }

        public Task<HttpOperationResponse<RoadmapListResponse>> SearchWithHttpMessagesAsync(string lc, RoadmapSearch Filters, string apiToken = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Filters becomes the body, and a null Filters sends the POST with no content.
            return Client.SendAsync<RoadmapListResponse>(HttpMethod.Post, "api/{0}/roadmap/search?token={1}", Filters, customHeaders, cancellationToken, lc, apiToken);
        }

        public Task<HttpOperationResponse<RoadmapResponse>> GetWithHttpMessagesAsync(string lc, int id, string token = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Client.SendAsync<RoadmapResponse>(HttpMethod.Get, "api/{0}/roadmap/{1}?token={2}", null, customHeaders, cancellationToken, lc, id, token);
        }
    }
}
