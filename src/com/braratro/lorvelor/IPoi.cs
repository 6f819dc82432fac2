/*
 * Contract for points of interest: one point by id, the points of a roadmap, the roadmaps related
 * to a point, a filtered search and the list of point types. Every call takes a language code and
 * returns the full HTTP response with a typed body.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using com.braratro.lorvelor.Models;

namespace com.braratro.lorvelor
{
    /// <summary>
    /// Punti di interesse.
    /// </summary>
    public partial interface IPoi
    {
        /// <summary>
        /// The token is required here but optional for the roadmap and search calls; related
        /// roadmaps and types take none.
        /// </summary>
        Task<HttpOperationResponse<PoiResponse>> GetWithHttpMessagesAsync(string lc, int id, string token, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        Task<HttpOperationResponse<PoiListResponse>> GetByRoadmapWithHttpMessagesAsync(string lc, int roadmapId, string token = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        Task<HttpOperationResponse<RoadmapListResponse>> RelatedRoadmapsWithHttpMessagesAsync(string lc, int poiId, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        Task<HttpOperationResponse<PoiListResponse>> SearchWithHttpMessagesAsync(string lc, PoiSearch filters, string token = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        Task<HttpOperationResponse<PoiTypeListResponse>> GetTypesWithHttpMessagesAsync(string lc, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
