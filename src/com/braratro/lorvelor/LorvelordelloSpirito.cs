/*
 * Sets up the shared client and sends every service operation through the one generic SendAsync.
 * The constructor reads the base address and builds the JSON settings once. The operation classes
 * keep a reference to this client and pass it an HTTP method, a path template, an optional body
 * and the values for the template. BaseUri must be set, from the environment or through its
 * setter, before the first call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;
using Newtonsoft.Json;

namespace com.braratro.lorvelor
{
    /// <summary>
    /// Client of the Lorvelor REST service. The service address comes from the environment
    /// variable LORVELOR_BASE_URL; the operation groups are built on this client
    /// (new Users(client), new Poi(client), ...).
    /// </summary>
    public partial class LorvelordelloSpirito : ServiceClient<LorvelordelloSpirito>
    {
        /// <summary>
        /// Name of the environment variable holding the service address.
        /// </summary>
        public const string BaseUrlSetting = "LORVELOR_BASE_URL";

        /// <summary>
        /// The base URI of the service.
        /// </summary>
        public Uri BaseUri { get; set; }

        public JsonSerializerSettings SerializationSettings { get; private set; }

        public JsonSerializerSettings DeserializationSettings { get; private set; }

        public LorvelordelloSpirito() : base()
        {
            // The variable is read only here, so changing it later has no effect on this client.
            // If it is unset or empty, BaseUri stays null and every SendAsync throws until BaseUri
            // is assigned. A relative value makes new Uri throw here instead.
            string baseUrl = Environment.GetEnvironmentVariable(BaseUrlSetting);
            if (!string.IsNullOrEmpty(baseUrl))
            {
                BaseUri = new Uri(baseUrl);
            }
            // Dates are written as ISO 8601 in UTC and null properties are left out, while a
            // TimeSpan of 90 minutes is written as PT1H30M.
            SerializationSettings = new JsonSerializerSettings
            {
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                NullValueHandling = NullValueHandling.Ignore,
                ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                ContractResolver = new ReadOnlyJsonContractResolver(),
                Converters = new List<JsonConverter> { new Iso8601TimeSpanConverter() }
            };
            DeserializationSettings = new JsonSerializerSettings
            {
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                NullValueHandling = NullValueHandling.Ignore,
                ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                ContractResolver = new ReadOnlyJsonContractResolver(),
                Converters = new List<JsonConverter> { new Iso8601TimeSpanConverter() }
            };
        }

        /// <summary>
        /// Sends one operation: the path is formatted with the escaped arguments and resolved
        /// against BaseUri, the body (if any) is sent as JSON, and a successful response body is
        /// deserialized into T; any other status throws HttpOperationException.
        /// </summary>
        internal async Task<HttpOperationResponse<T>> SendAsync<T>(HttpMethod method, string path, object body, Dictionary<string, List<string>> customHeaders, CancellationToken cancellationToken, params object[] args)
        {
            if (BaseUri == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "BaseUri (" + BaseUrlSetting + ")");
            }
            string _baseUrl = BaseUri.AbsoluteUri;
            string _path = string.Format(path, Array.ConvertAll(args, a => Uri.EscapeDataString(Convert.ToString(a, CultureInfo.InvariantCulture) ?? "")));
            // The trailing slash is what keeps the base path: with base path /svc, api/it/users
            // resolves to /svc/api/it/users, whereas without the slash the segment svc would be
            // replaced.
            HttpRequestMessage _httpRequest = new HttpRequestMessage(method, new Uri(new Uri(_baseUrl + (_baseUrl.EndsWith("/") ? "" : "/")), _path));
            if (customHeaders != null)
            {
                foreach (var _header in customHeaders)
                {
                    // Removing first makes the caller's value replace any header of the same name.
                    // Content headers such as Content-Type are refused by request headers and are
                    // silently dropped here.
                    _httpRequest.Headers.Remove(_header.Key);
                    _httpRequest.Headers.TryAddWithoutValidation(_header.Key, _header.Value);
                }
            }
            string _requestContent = null;
            if (body != null)
            {
                _requestContent = SafeJsonConvert.SerializeObject(body, SerializationSettings);
                _httpRequest.Content = new StringContent(_requestContent, Encoding.UTF8, "application/json");
            }
            cancellationToken.ThrowIfCancellationRequested();
            HttpResponseMessage _httpResponse = await HttpClient.SendAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            string _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
            if (!_httpResponse.IsSuccessStatusCode)
            {
                // Both messages are disposed before the throw, so the exception keeps their text
                // only through these wrappers.
                var ex = new HttpOperationException(string.Format("Operation returned an invalid status code '{0}'", _httpResponse.StatusCode));
                ex.Request = new HttpRequestMessageWrapper(_httpRequest, _requestContent);
                ex.Response = new HttpResponseMessageWrapper(_httpResponse, _responseContent);
                _httpRequest.Dispose();
                _httpResponse.Dispose();
                throw ex;
            }
            // Nothing is disposed on success: the returned object owns both messages, and the
            // caller must dispose it, as the extension methods do.
            var _result = new HttpOperationResponse<T> { Request = _httpRequest, Response = _httpResponse };
            try
            {
                // An empty body gives the default of T, while malformed JSON becomes a
                // SerializationException that holds the raw text.
                _result.Body = SafeJsonConvert.DeserializeObject<T>(_responseContent, DeserializationSettings);
            }
            catch (JsonException ex)
            {
                _httpRequest.Dispose();
                _httpResponse.Dispose();
                throw new SerializationException("Unable to deserialize the response.", _responseContent, ex);
            }
            return _result;
        }
    }
}
