/*
 * Exposes each IUsers operation as a pair of extension methods that return only the deserialized
 * body. The async form calls the matching WithHttpMessagesAsync method with null custom headers
 * and awaits it with ConfigureAwait(false). It then reads Body and disposes the response wrapper
 * through using. The sync form blocks on the async form. Status codes and headers never reach
 * callers of these helpers, and lc is passed first to every operation unchanged.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using Newtonsoft.Json;
using com.braratro.lorvelor.Models;

namespace com.braratro.lorvelor
{
    public static class UsersExtensions
    {
            /// <summary>
            /// Blocks the calling thread until GetAsync completes; GetAwaiter().GetResult()
            /// rethrows the original exception instead of an AggregateException.
            /// </summary>
            public static UserResponse Get(this IUsers operations, string lc, string email)
            {
                return operations.GetAsync(lc, email).GetAwaiter().GetResult();
            }

            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<UserResponse> GetAsync(this IUsers operations, string lc, string email, CancellationToken cancellationToken = default(CancellationToken))
            {
                // ConfigureAwait(false) lets the rest of this method run off the caller's
                // synchronization context; without it, a sync wrapper called on a UI thread would
                // wait for a context it is itself blocking.
                using (var _result = await operations.GetWithHttpMessagesAsync(lc, email, null, cancellationToken).ConfigureAwait(false))
                {
                    // Body is read inside the using block, so it is taken before the response
                    // wrapper is disposed.
                    return _result.Body;
                }
            }

            /// <summary>
            /// Passes the User object through untouched; the reply is a UserResponse, the same
            /// envelope type that Get returns.
            /// </summary>
            public static UserResponse Save(this IUsers operations, string lc, User usr)
            {
                return operations.SaveAsync(lc, usr).GetAwaiter().GetResult();
            }

            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<UserResponse> SaveAsync(this IUsers operations, string lc, User usr, CancellationToken cancellationToken = default(CancellationToken))
            {
                using (var _result = await operations.SaveWithHttpMessagesAsync(lc, usr, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// id is a plain int, so there is no null case; the reply is a UserListResponse rather
            /// than a single user.
            /// </summary>
            public static UserListResponse GetTravelingByRoute(this IUsers operations, string lc, int id)
            {
                return operations.GetTravelingByRouteAsync(lc, id).GetAwaiter().GetResult();
            }

            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<UserListResponse> GetTravelingByRouteAsync(this IUsers operations, string lc, int id, CancellationToken cancellationToken = default(CancellationToken))
            {
                using (var _result = await operations.GetTravelingByRouteWithHttpMessagesAsync(lc, id, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Same shape as GetTravelingByRoute but keyed by a roadmap id; mixing up the two ids
            /// still compiles because both are int.
            /// </summary>
            public static UserListResponse GetTravelingByRoadmap(this IUsers operations, string lc, int id)
            {
                return operations.GetTravelingByRoadmapAsync(lc, id).GetAwaiter().GetResult();
            }

            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<UserListResponse> GetTravelingByRoadmapAsync(this IUsers operations, string lc, int id, CancellationToken cancellationToken = default(CancellationToken))
            {
                using (var _result = await operations.GetTravelingByRoadmapWithHttpMessagesAsync(lc, id, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// email, password, deviceId and deviceOs are all strings passed by position, so
            /// swapping two of them at a call site compiles and sends them in the wrong slots.
            /// </summary>
            public static UserResponse Login(this IUsers operations, string lc, string email, string password, string deviceId, string deviceOs)
            {
                return operations.LoginAsync(lc, email, password, deviceId, deviceOs).GetAwaiter().GetResult();
            }

            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<UserResponse> LoginAsync(this IUsers operations, string lc, string email, string password, string deviceId, string deviceOs, CancellationToken cancellationToken = default(CancellationToken))
            {
                using (var _result = await operations.LoginWithHttpMessagesAsync(lc, email, password, deviceId, deviceOs, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Takes longitude before latitude, the reverse of GpsPoint's Lat, Lng order; since
            /// both are double, passing them swapped compiles without warning. Returns a
            /// UserListResponse, not a UserResponse.
            /// </summary>
            public static UserListResponse SavePosition(this IUsers operations, string lc, string userToken, int routeId, double longitude, double latitude)
            {
                return operations.SavePositionAsync(lc, userToken, routeId, longitude, latitude).GetAwaiter().GetResult();
            }

            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<UserListResponse> SavePositionAsync(this IUsers operations, string lc, string userToken, int routeId, double longitude, double latitude, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Longitude and latitude keep the same positions in the inner call, so their order
                // must match that method's parameters.
                using (var _result = await operations.SavePositionWithHttpMessagesAsync(lc, userToken, routeId, longitude, latitude, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Returns ResponseObject rather than a user envelope; the PushSubscription argument is
            /// forwarded unchanged.
            /// </summary>
            public static ResponseObject PushSubscribe(this IUsers operations, string lc, PushSubscription data)
            {
                return operations.PushSubscribeAsync(lc, data).GetAwaiter().GetResult();
            }

            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResponseObject> PushSubscribeAsync(this IUsers operations, string lc, PushSubscription data, CancellationToken cancellationToken = default(CancellationToken))
            {
                using (var _result = await operations.PushSubscribeWithHttpMessagesAsync(lc, data, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// active is an int, not a bool, and is forwarded as given with no range check.
            /// </summary>
            public static ResponseObject PushSubscribeToken(this IUsers operations, string lc, string token, int active)
            {
                return operations.PushSubscribeTokenAsync(lc, token, active).GetAwaiter().GetResult();
            }

            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResponseObject> PushSubscribeTokenAsync(this IUsers operations, string lc, string token, int active, CancellationToken cancellationToken = default(CancellationToken))
            {
                using (var _result = await operations.PushSubscribeTokenWithHttpMessagesAsync(lc, token, active, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// The signature carries only lc and an int id, so no file content passes through this
            /// helper.
            /// </summary>
            public static ResponseObject UploadAvatar(this IUsers operations, string lc, int id)
            {
                return operations.UploadAvatarAsync(lc, id).GetAwaiter().GetResult();
            }

            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResponseObject> UploadAvatarAsync(this IUsers operations, string lc, int id, CancellationToken cancellationToken = default(CancellationToken))
            {
                // If the inner call throws, the exception leaves the using statement before
                // _result is assigned, so callers see it directly.
                using (var _result = await operations.UploadAvatarWithHttpMessagesAsync(lc, id, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }
    }
}
