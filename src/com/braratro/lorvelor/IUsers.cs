/*
 * Declares the user operations that Users implements, so callers can depend on the contract rather
 * than on the class. Every method takes the language code lc first and puts it into the service
 * path. Each returns an HttpOperationResponse that still holds the request and response messages,
 * so the caller owns it and must dispose it.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using com.braratro.lorvelor.Models;

namespace com.braratro.lorvelor
{
    /// <summary>
    /// Utenti: registrazione, login, posizione condivisa.
    /// </summary>
    public partial interface IUsers
    {
        Task<HttpOperationResponse<UserResponse>> GetWithHttpMessagesAsync(string lc, string email, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        Task<HttpOperationResponse<UserResponse>> SaveWithHttpMessagesAsync(string lc, User usr, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        Task<HttpOperationResponse<UserListResponse>> GetTravelingByRouteWithHttpMessagesAsync(string lc, int id, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        Task<HttpOperationResponse<UserListResponse>> GetTravelingByRoadmapWithHttpMessagesAsync(string lc, int id, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// The credentials and both device fields travel as query parameters of a POST, and no JSON
        /// body is sent with them.
        /// </summary>
        Task<HttpOperationResponse<UserResponse>> LoginWithHttpMessagesAsync(string lc, string email, string password, string deviceId, string deviceOs, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Longitude comes before latitude, and both are plain doubles that end up as text in the
        /// URL.
        /// </summary>
        Task<HttpOperationResponse<UserListResponse>> SavePositionWithHttpMessagesAsync(string lc, string userToken, int routeId, double longitude, double latitude, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        Task<HttpOperationResponse<ResponseObject>> PushSubscribeWithHttpMessagesAsync(string lc, PushSubscription data, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// active is an int, not a bool, so it is written into the query as its number, for example
        /// 1 or 0.
        /// </summary>
        Task<HttpOperationResponse<ResponseObject>> PushSubscribeTokenWithHttpMessagesAsync(string lc, string token, int active, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        Task<HttpOperationResponse<ResponseObject>> UploadAvatarWithHttpMessagesAsync(string lc, int id, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
