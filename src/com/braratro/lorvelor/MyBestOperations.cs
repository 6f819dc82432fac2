/*
 * Wraps the favourites endpoints as three calls, each passing a fixed method and path template to
 * the shared client's SendAsync, which handles escaping, sending and errors. Add and Remove use
 * the same path for one item by id and differ only in POST versus DELETE, and neither has a
 * language segment. Get lists the favourites for a language.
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
    /// Preferiti dell'utente (roadmap, POI, news), dato il token.
    /// </summary>
    public partial class MyBestOperations : IServiceOperations<LorvelordelloSpirito>, IMyBestOperations
    {
        /// <summary>
        /// A client is required because every call here is sent through it.
        /// </summary>
        public MyBestOperations(LorvelordelloSpirito client)
        {
            if (client == null)
            {
                throw new System.ArgumentNullException("client");
            }
            Client = client;
        }

        public LorvelordelloSpirito Client { get; private set; }

        public Task<HttpOperationResponse<ResponseObject>> AddWithHttpMessagesAsync(int id, string token, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // No body is sent: {0} is the item id and {1} the token, so a null token leaves
            // ?token= empty.
            return Client.SendAsync<ResponseObject>(HttpMethod.Post, "api/mybest/{0}?token={1}", null, customHeaders, cancellationToken, id, token);
        }

        public Task<HttpOperationResponse<ResponseObject>> RemoveWithHttpMessagesAsync(int id, string token, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Client.SendAsync<ResponseObject>(HttpMethod.Delete, "api/mybest/{0}?token={1}", null, customHeaders, cancellationToken, id, token);
        }

        public Task<HttpOperationResponse<MyBestResponse>> GetWithHttpMessagesAsync(string lc, string token, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Client.SendAsync<MyBestResponse>(HttpMethod.Get, "api/{0}/mybest?token={1}", null, customHeaders, cancellationToken, lc, token);
        }
    }
}
