/*
 * Contract for the user's saved items, identified by the token: add or remove one item by id, each
 * answered with a generic ResponseObject, or read the whole list in a language.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using com.braratro.lorvelor.Models;

namespace com.braratro.lorvelor
{
    /// <summary>
    /// Preferiti dell'utente (roadmap, POI, news), dato il token.
    /// </summary>
    public partial interface IMyBestOperations
    {
        /// <summary>
        /// Unlike the read, add and remove take no language code.
        /// </summary>
        Task<HttpOperationResponse<ResponseObject>> AddWithHttpMessagesAsync(int id, string token, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        Task<HttpOperationResponse<ResponseObject>> RemoveWithHttpMessagesAsync(int id, string token, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        Task<HttpOperationResponse<MyBestResponse>> GetWithHttpMessagesAsync(string lc, string token, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
