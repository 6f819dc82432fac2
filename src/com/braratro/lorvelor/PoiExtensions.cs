using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;
using Newtonsoft.Json;
using com.braratro.lorvelor.Models;

namespace com.braratro.lorvelor
{
    /// <summary>
    /// Extension methods for Poi.
    /// </summary>
    public static class PoiExtensions
    {
            /// <summary>
            /// Dettaglio di un POI
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='lc'>
            /// Language IETF (i primi livelli richiesti sono uno stringa standard per
            /// accepted language header es "it-IT" "it" , passati esplicitamente come path
            /// parameter)
            /// </param>
            /// <param name='id'>
            /// POI id
            /// </param>
            /// <param name='token'>
            /// Registration token (facoltativo)
            /// </param>
            public static PoiResponse Get(this IPoi operations, string lc, int id, string token)
            {
                // Blocks the calling thread until the request finishes. ConfigureAwait(false) in
                // the async version keeps the continuation off the captured context, which lets
                // this wait avoid a deadlock when called from the Android UI thread, but the UI
                // still freezes for the whole round trip. Exceptions surface unwrapped rather than
                // as an AggregateException, because GetAwaiter().GetResult() is used instead of
                // Result.
                return operations.GetAsync(lc, id, token).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// Dettaglio di un POI
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='lc'>
            /// Language IETF (i primi livelli richiesti sono uno stringa standard for
            /// accepted language header es "it-IT" "it" , passati esplicitamente come path
            /// parameter)
            /// </param>
            /// <param name='id'>
            /// POI id
            /// </param>
            /// <param name='token'>
            /// Registration token (facoltativo)
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<PoiResponse> GetAsync(this IPoi operations, string lc, int id, string token, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                // The response object is disposed when this block exits, releasing the underlying
                // HTTP request and response; only the deserialized body is returned, so callers
                // never see status codes or headers. Callers that need them must call
                // GetWithHttpMessagesAsync directly and dispose the result themselves.
                using (var _result = await operations.GetWithHttpMessagesAsync(lc, id, token, null, cancellationToken).ConfigureAwait(false))
                {
                    // The body is read before disposal, so it stays usable after the using block
                    // ends. It may be null when the service returns no content.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// Elenco POI dato roadmap
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='lc'>
            /// Language IETF (i primi livelli richiesti sono uno stringa standard per
            /// accepted language header es &quot;it-IT&quot; &quot;it&quot; , passati
            /// esplicitamente come path parameter)
            /// </param>
            /// <param name='roadmapId'>
            /// Roadmap id
            /// </param>
            /// <param name='token'>
            /// Registration token (facoltativo)
            /// </param>
            public static PoiListResponse GetByRoadmap(this IPoi operations, string lc, int roadmapId, string token = default(string))
            {
                // Unlike Get, the token is optional here and defaults to null. A registered user's
                // token must be passed explicitly for it to reach the service.
                return operations.GetByRoadmapAsync(lc, roadmapId, token).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// Elenco POI dato roadmap
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='lc'>
            /// Language IETF (i primi livelli richiesti sono uno stringa standard per
            /// accepted language header es &quot;it-IT&quot; &quot;it&quot; , passati
            /// esplicitamente come path parameter)
            /// </param>
            /// <param name='roadmapId'>
            /// Roadmap id
            /// </param>
            /// <param name='token'>
            /// Registration token (facoltativo)
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<PoiListResponse> GetByRoadmapAsync(this IPoi operations, string lc, int roadmapId, string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                // Passing null for custom headers sends only the headers the operations group adds
                // itself.
                using (var _result = await operations.GetByRoadmapWithHttpMessagesAsync(lc, roadmapId, token, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// Elenco roadmaps dato POI
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='lc'>
            /// Language IETF (i primi livelli richiesti sono uno stringa standard for
            /// accepted language header es "it-IT" "it" , passati esplicitamente come path
            /// parameter)
            /// </param>
            /// <param name='poiId'>
            /// Poi id
            /// </param>
            public static RoadmapListResponse RelatedRoadmaps(this IPoi operations, string lc, int poiId)
            {
                // This call takes no registration token, so the related roadmaps are requested the
                // same way whether or not the user is registered.
                return operations.RelatedRoadmapsAsync(lc, poiId).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// Elenco roadmaps dato POI
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='lc'>
            /// Language IETF (i primi livelli richiesti sono uno stringa standard for
            /// accepted language header es "it-IT" "it" , passati esplicitamente come path
            /// parameter)
            /// </param>
            /// <param name='poiId'>
            /// Poi id
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<RoadmapListResponse> RelatedRoadmapsAsync(this IPoi operations, string lc, int poiId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                // No token is forwarded, unlike Get, GetByRoadmap and Search.
                using (var _result = await operations.RelatedRoadmapsWithHttpMessagesAsync(lc, poiId, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// Ricerca dei POI
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='lc'>
            /// Language IETF (i primi livelli richiesti sono uno stringa standard per
            /// accepted language header es "it-IT" "it" , passati esplicitamente come path
            /// parameter)
            /// </param>
            /// <param name='filters'>
            /// Filtri di ricerca
            /// </param>
            /// <param name='token'>
            /// Registration token (facoltativo)
            /// </param>
            public static PoiListResponse Search(this IPoi operations, string lc, PoiSearch filters, string token = default(string))
            {
                // The filters object is handed on unchanged. Any checks on it, and how it is
                // serialized, are left to SearchWithHttpMessagesAsync.
                return operations.SearchAsync(lc, filters, token).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// Ricerca dei POI
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='lc'>
            /// Language IETF (i primi livelli richiesti sono uno stringa standard per
            /// accepted language header es "it-IT" "it" , passati esplicitamente come path
            /// parameter)
            /// </param>
            /// <param name='filters'>
            /// Filtri di ricerca
            /// </param>
            /// <param name='token'>
            /// Registration token (facoltativo)
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<PoiListResponse> SearchAsync(this IPoi operations, string lc, PoiSearch filters, string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                // The cancellation token is forwarded so that cancelling aborts the HTTP request
                // itself, not just the wait for it.
                using (var _result = await operations.SearchWithHttpMessagesAsync(lc, filters, token, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// Elenco tipi di POI
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='lc'>
            /// Language IETF (i primi livelli richiesti sono uno stringa standard per
            /// accepted language header es &quot;it-IT&quot; &quot;it&quot; , passati
            /// esplicitamente come path parameter)
            /// </param>
            public static PoiTypeListResponse GetTypes(this IPoi operations, string lc)
            {
                // The type list depends only on the language, so it takes neither a token nor any
                // other parameter.
                return operations.GetTypesAsync(lc).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// Elenco tipi di POI
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='lc'>
            /// Language IETF (i primi livelli richiesti sono uno stringa standard per
            /// accepted language header es &quot;it-IT&quot; &quot;it&quot; , passati
            /// esplicitamente come path parameter)
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<PoiTypeListResponse> GetTypesAsync(this IPoi operations, string lc, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                // The language code is passed through as given. Its format, such as "it-IT" or
                // "it", is not checked in this class.
                using (var _result = await operations.GetTypesWithHttpMessagesAsync(lc, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }
    }
}
