/*
 * Implements the user operations by handing each one a fixed HTTP method and path template to the
 * shared client's SendAsync, which escapes the values, sends the request, checks the status and
 * deserializes the response. Save and PushSubscribe post a JSON body, and the other calls put
 * everything in the URL. The login and position calls are POSTs with no body at all.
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
    /// Utenti: registrazione, login, posizione condivisa.
    /// </summary>
    public partial class Users : IServiceOperations<LorvelordelloSpirito>, IUsers
    {
        public Users(LorvelordelloSpirito client)
        {
            if (client == null)
            {
                throw new System.ArgumentNullException("client");
            }
            Client = client;
        }

        public LorvelordelloSpirito Client { get; private set; }

        public Task<HttpOperationResponse<UserResponse>> GetWithHttpMessagesAsync(string lc, string email, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Client.SendAsync<UserResponse>(HttpMethod.Get, "api/{0}/users?email={1}", null, customHeaders, cancellationToken, lc, email);
        }

        public Task<HttpOperationResponse<UserResponse>> SaveWithHttpMessagesAsync(string lc, User usr, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The user object is the JSON body with its null properties left out, and a null usr
            // sends the POST with no content.
            return Client.SendAsync<UserResponse>(HttpMethod.Post, "api/{0}/users", usr, customHeaders, cancellationToken, lc);
        }

        public Task<HttpOperationResponse<UserListResponse>> GetTravelingByRouteWithHttpMessagesAsync(string lc, int id, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Client.SendAsync<UserListResponse>(HttpMethod.Get, "api/{0}/users/route/{1}", null, customHeaders, cancellationToken, lc, id);
        }

        public Task<HttpOperationResponse<UserListResponse>> GetTravelingByRoadmapWithHttpMessagesAsync(string lc, int id, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Client.SendAsync<UserListResponse>(HttpMethod.Get, "api/{0}/users/roadmap/{1}", null, customHeaders, cancellationToken, lc, id);
        }

        public Task<HttpOperationResponse<UserResponse>> LoginWithHttpMessagesAsync(string lc, string email, string password, string deviceId, string deviceOs, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Every credential is escaped into the query, so a password such as a&b=c becomes
            // a%26b%3Dc and cannot split the query or add parameters.
            return Client.SendAsync<UserResponse>(HttpMethod.Post, "api/{0}/users/login?email={1}&password={2}&deviceId={3}&deviceOs={4}", null, customHeaders, cancellationToken, lc, email, password, deviceId, deviceOs);
        }

        public Task<HttpOperationResponse<UserListResponse>> SavePositionWithHttpMessagesAsync(string lc, string userToken, int routeId, double longitude, double latitude, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The doubles use the invariant culture, so longitude 9.19 and latitude 45.46 give
            // longitude=9.19&latitude=45.46 whatever the device culture. The reply is deserialized
            // as a list of users, not as a plain acknowledgement.
            return Client.SendAsync<UserListResponse>(HttpMethod.Post, "api/{0}/users/position?userToken={1}&routeId={2}&longitude={3}&latitude={4}", null, customHeaders, cancellationToken, lc, userToken, routeId, longitude, latitude);
        }

        public Task<HttpOperationResponse<ResponseObject>> PushSubscribeWithHttpMessagesAsync(string lc, PushSubscription data, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Client.SendAsync<ResponseObject>(HttpMethod.Post, "api/{0}/users/push", data, customHeaders, cancellationToken, lc);
        }

        public Task<HttpOperationResponse<ResponseObject>> PushSubscribeTokenWithHttpMessagesAsync(string lc, string token, int active, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The token is a path segment, so any slash in it is escaped to %2F and stays inside
            // the segment, and active is written as its integer, such as 1 or 0.
            return Client.SendAsync<ResponseObject>(HttpMethod.Post, "api/{0}/users/push/{1}?active={2}", null, customHeaders, cancellationToken, lc, token, active);
        }

        public Task<HttpOperationResponse<ResponseObject>> UploadAvatarWithHttpMessagesAsync(string lc, int id, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Only lc and id form the request, and no content is attached.
            return Client.SendAsync<ResponseObject>(HttpMethod.Post, "api/{0}/users/{1}/avatar", null, customHeaders, cancellationToken, lc, id);
        }
    }
}
