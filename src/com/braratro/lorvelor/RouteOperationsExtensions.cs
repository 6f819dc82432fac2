/*
 * Wraps the two route calls so callers get just the body: each helper passes no custom headers,
 * awaits the full response, disposes it with using and returns Body. Because disposal happens
 * before the body is returned, the HTTP messages are gone by then, and exceptions from SendAsync
 * propagate unchanged.
 */
using System.Threading;
using System.Threading.Tasks;
using com.braratro.lorvelor.Models;

namespace com.braratro.lorvelor
{
    /// <summary>
    /// Extension methods for RouteOperations.
    /// </summary>
    public static partial class RouteOperationsExtensions
    {
        public static async Task<RouteListResponse> GetByRoadMapAsync(this IRouteOperations operations, string lc, int roadmapId, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var _result = await operations.GetByRoadMapWithHttpMessagesAsync(lc, roadmapId, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        public static async Task<RouteResponse> GetAsync(this IRouteOperations operations, string lc, int id, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var _result = await operations.GetWithHttpMessagesAsync(lc, id, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }
    }
}
