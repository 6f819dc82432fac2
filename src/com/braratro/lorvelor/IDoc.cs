/*
 * Contract for fetching one document by id in a language, returning the full HTTP response with
 * its typed body.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using com.braratro.lorvelor.Models;

namespace com.braratro.lorvelor
{
    /// <summary>
    /// Documenti.
    /// </summary>
    public partial interface IDoc
    {
        Task<HttpOperationResponse<DocResponse>> GetWithHttpMessagesAsync(string lc, int id, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
