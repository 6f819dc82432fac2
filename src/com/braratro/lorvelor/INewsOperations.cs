/*
 * Contract for reading the news of one roadmap in a language, returned as the full HTTP response
 * with a typed body.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using com.braratro.lorvelor.Models;

namespace com.braratro.lorvelor
{
    /// <summary>
    /// News ed eventi.
    /// </summary>
    public partial interface INewsOperations
    {
        Task<HttpOperationResponse<NewsListResponse>> GetByRoadMapWithHttpMessagesAsync(string lc, int roadmapId, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
