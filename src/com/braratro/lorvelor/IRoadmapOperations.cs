/*
 * Contract for roadmaps: a search by filters and one roadmap by id, both in a language and both
 * with an optional token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using com.braratro.lorvelor.Models;

namespace com.braratro.lorvelor
{
    /// <summary>
    /// Roadmap (percorsi).
    /// </summary>
    public partial interface IRoadmapOperations
    {
        /// <summary>
        /// Here the filters parameter is capitalized and the token is named apiToken, so named
        /// arguments must use these spellings.
        /// </summary>
        Task<HttpOperationResponse<RoadmapListResponse>> SearchWithHttpMessagesAsync(string lc, RoadmapSearch Filters, string apiToken = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        Task<HttpOperationResponse<RoadmapResponse>> GetWithHttpMessagesAsync(string lc, int id, string token = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
