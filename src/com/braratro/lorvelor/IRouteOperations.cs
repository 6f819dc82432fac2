/*
 * Contract for the stops of a roadmap: all stops of one roadmap, or one stop by id, each in a
 * language with an optional token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using com.braratro.lorvelor.Models;

namespace com.braratro.lorvelor
{
    /// <summary>
    /// Tappe di una roadmap.
    /// </summary>
    public partial interface IRouteOperations
    {
        /// <summary>
        /// The token defaults to null in both calls, so it may be left out.
        /// </summary>
        Task<HttpOperationResponse<RouteListResponse>> GetByRoadMapWithHttpMessagesAsync(string lc, int roadmapId, string token = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        Task<HttpOperationResponse<RouteResponse>> GetWithHttpMessagesAsync(string lc, int id, string token = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
