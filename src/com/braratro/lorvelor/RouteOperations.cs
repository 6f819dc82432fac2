/*
 * Reads the stages of a roadmap through the shared client's SendAsync: GetByRoadMap lists all
 * stages of one roadmap, and Get fetches one stage by its id. Both are GETs with no body and an
 * optional token that is sent as an empty query value when left null. For example, lc it,
 * roadmapId 3 and no token give api/it/route/roadmap/3?token=.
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
    /// Tappe di una roadmap.
    /// </summary>
    public partial class RouteOperations : IServiceOperations<LorvelordelloSpirito>, IRouteOperations
    {
        public RouteOperations(LorvelordelloSpirito client)
        {
            if (client == null)
            {
                throw new System.ArgumentNullException("client");
            }
            Client = client;
        }

        public LorvelordelloSpirito Client { get; private set; }

        public Task<HttpOperationResponse<RouteListResponse>> GetByRoadMapWithHttpMessagesAsync(string lc, int roadmapId, string token = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Client.SendAsync<RouteListResponse>(HttpMethod.Get, "api/{0}/route/roadmap/{1}?token={2}", null, customHeaders, cancellationToken, lc, roadmapId, token);
        }

        public Task<HttpOperationResponse<RouteResponse>> GetWithHttpMessagesAsync(string lc, int id, string token = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Client.SendAsync<RouteResponse>(HttpMethod.Get, "api/{0}/route/{1}?token={2}", null, customHeaders, cancellationToken, lc, id, token);
        }
    }
}
