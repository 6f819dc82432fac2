/*
 * Maps the point-of-interest endpoints onto the shared client's SendAsync, one call per endpoint,
 * each with its own path template and response type. Only Search sends a body, the filters
 * serialized as JSON in a POST, and the other calls are GETs with every value in the URL. Get
 * requires a token argument, GetByRoadmap and Search make it optional, and RelatedRoadmaps and
 * GetTypes send none.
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
    /// Punti di interesse.
    /// </summary>
    public partial class Poi : IServiceOperations<LorvelordelloSpirito>, IPoi
    {
        public Poi(LorvelordelloSpirito client)
        {
            if (client == null)
            {
                throw new System.ArgumentNullException("client");
            }
            Client = client;
        }

        public LorvelordelloSpirito Client { get; private set; }

        public Task<HttpOperationResponse<PoiResponse>> GetWithHttpMessagesAsync(string lc, int id, string token, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // For example, lc it, id 5 and a null token give api/it/poi/5?token=, with the token
            // left empty.
            return Client.SendAsync<PoiResponse>(HttpMethod.Get, "api/{0}/poi/{1}?token={2}", null, customHeaders, cancellationToken, lc, id, token);
        }

        public Task<HttpOperationResponse<PoiListResponse>> GetByRoadmapWithHttpMessagesAsync(string lc, int roadmapId, string token = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Client.SendAsync<PoiListResponse>(HttpMethod.Get, "api/{0}/poi/roadmap/{1}?token={2}", null, customHeaders, cancellationToken, lc, roadmapId, token);
        }

        public Task<HttpOperationResponse<RoadmapListResponse>> RelatedRoadmapsWithHttpMessagesAsync(string lc, int poiId, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Client.SendAsync<RoadmapListResponse>(HttpMethod.Get, "api/{0}/poi/{1}/roadmaps", null, customHeaders, cancellationToken, lc, poiId);
        }

        public Task<HttpOperationResponse<PoiListResponse>> SearchWithHttpMessagesAsync(string lc, PoiSearch filters, string token = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // A null filters object sends the POST with no content, since SendAsync serializes
            // only a non-null body, and null properties inside filters are left out of the JSON.
            return Client.SendAsync<PoiListResponse>(HttpMethod.Post, "api/{0}/poi/search?token={1}", filters, customHeaders, cancellationToken, lc, token);
        }

        public Task<HttpOperationResponse<PoiTypeListResponse>> GetTypesWithHttpMessagesAsync(string lc, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Only lc fills the template, so the list of types depends on the language alone.
            return Client.SendAsync<PoiTypeListResponse>(HttpMethod.Get, "api/{0}/poi/types", null, customHeaders, cancellationToken, lc);
        }
    }
}
