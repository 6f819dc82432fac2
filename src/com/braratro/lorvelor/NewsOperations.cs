/*
 * Exposes one read of the news for a roadmap, passing GET and a path template to the shared
 * client's SendAsync. No token and no body are sent, so only lc and roadmapId reach the URL; for
 * example, it and 7 give api/it/news/roadmap/7.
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
    /// News ed eventi.
    /// </summary>
    public partial class NewsOperations : IServiceOperations<LorvelordelloSpirito>, INewsOperations
    {
        public NewsOperations(LorvelordelloSpirito client)
        {
            if (client == null)
            {
                throw new System.ArgumentNullException("client");
            }
            Client = client;
        }

        public LorvelordelloSpirito Client { get; private set; }

        public Task<HttpOperationResponse<NewsListResponse>> GetByRoadMapWithHttpMessagesAsync(string lc, int roadmapId, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Client.SendAsync<NewsListResponse>(HttpMethod.Get, "api/{0}/news/roadmap/{1}", null, customHeaders, cancellationToken, lc, roadmapId);
        }
    }
}
