/*
 * Builds the document request of the client: GetWithHttpMessagesAsync passes the route template,
 * the language code and the document id to the client's SendAsync, which returns the HTTP response
 * with a typed body.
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
    /// Documenti.
    /// </summary>
    public partial class Doc : IServiceOperations<LorvelordelloSpirito>, IDoc
    {
        public Doc(LorvelordelloSpirito client)
        {
            // A null client is rejected here rather than at the first request.
            if (client == null)
            {
                throw new System.ArgumentNullException("client");
            }
            Client = client;
        }

        public LorvelordelloSpirito Client { get; private set; }

        public Task<HttpOperationResponse<DocResponse>> GetWithHttpMessagesAsync(string lc, int id, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Client.SendAsync<DocResponse>(HttpMethod.Get, "api/{0}/doc/{1}", null, customHeaders, cancellationToken, lc, id);
        }
    }
}
