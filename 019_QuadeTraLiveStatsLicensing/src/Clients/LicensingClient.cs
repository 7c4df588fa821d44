/*
 * Fetches encrypted license data and images over HTTP from a licensing service and reports
 * failures as null results. GetLicenseAsync builds a URI from BaseUri, the license key and
 * MachineId, then sends it through SendRequest under a per-request timeout. It unwraps the JSON
 * envelope with DeserializeResponse and returns the payload only when the status is Success.
 * GetImageAsync downloads bytes from an absolute URL and returns them as Base64. Both use one
 * HttpClient owned by the instance and released by Dispose.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using Newtonsoft.Json;

using System.Security.Cryptography;
using Newtonsoft.Json.Converters;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Licensing.Clients.DataContracts;
using QuadeTra.LiveStats.Licensing.DataContracts;

using QuadeTra.Logging;

using QuadeTra.LiveStats.Instrumentation;

namespace QuadeTra.LiveStats.Licensing.Clients
{
    public class LicensingClient : IDisposable, ILicensingClient
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<LicensingClient>();
        private static readonly MetricNameGenerator _metricNameGenerator = MetricNameGenerator.Create<LicensingClient>();

        private readonly HttpClient _client;
        private bool _disposed;

        public Uri BaseUri { get; }
        public string ProductIdentifier { get; }
        public string MachineId { get; }

        /// <summary>
        /// Requests timeout.
        /// </summary>
        public TimeSpan Timeout { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingClient"/> class.
        /// </summary>
        /// <param name="baseUri">Base Uri for the API requests.</param>
        /// <param name="productIdentifier">The identifier of the product (WebStats).</param>
        /// <param name="machineId">Machine Id.</param>
        /// <param name="timeout">Timeout period for a request.</param>
        public LicensingClient(Uri baseUri, string productIdentifier, string machineId, TimeSpan timeout)
        {
            Guard.ArgumentNotNull(baseUri, nameof(baseUri));
            Guard.ArgumentNotEmpty(productIdentifier, nameof(productIdentifier));
            Guard.ArgumentNotEmpty(machineId, nameof(machineId));

            // ConstructRequestUri resolves paths with new Uri(Uri, string), which needs an
            // absolute base, so a relative base fails here instead of on every request.
            if (!baseUri.IsAbsoluteUri)
            {
                throw new ArgumentException("Specified URI must be in absolute form.", nameof(baseUri));
            }

            BaseUri = baseUri;
            ProductIdentifier = productIdentifier;
            MachineId = machineId;
            // SendRequest hands Timeout to CancellationTokenSource, which accepts zero, positive
            // or infinite (-1 ms) values and throws for other negatives; GetLicenseAsync then
            // returns null.
            Timeout = timeout;

            _client = new HttpClient();
        }

        /// <summary>
        /// Disposes the client.
        /// </summary>
        public void Dispose()
        {
            // Repeat calls return here, so the HttpClient is disposed once.
            if (_disposed)
            {
                return;
            }

            Dispose(true);
            GC.SuppressFinalize(this);
            _disposed = true;
        }

        /// <summary>
        /// Ensures that Dispose hasn't been called.
        /// </summary>
        protected void EnsureNotDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(LicensingClient));
            }
        }

        /// <summary>
        /// Disposes the client.
        /// </summary>
        /// <param name="disposing">A flag to indicate whether we are disposing managed resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            _client?.Dispose();
        }

        /// <summary>
        /// Creates a request to API server, launches it and processes a response.
        /// </summary>
        protected async Task<RequestResult> SendRequest(Uri requestUri, CancellationToken cancellationToken)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, requestUri);
            // The linked token cancels the send when either the caller's token fires or Timeout
            // elapses. SendAsync then throws an OperationCanceledException, which propagates out
            // of this method.
            using (var timeoutSource = new CancellationTokenSource(Timeout))
            using (var combinedSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeoutSource.Token))
            {
                var response = await _client.SendAsync(request, combinedSource.Token);

                var result = new RequestResult { IsSuccessful = response.IsSuccessStatusCode };

                if (result.IsSuccessful)
                {
                    result.Data = await response.Content.ReadAsStringAsync();
                }

                return result;
            }
        }

        /// <summary>
        /// Creates a request URI with the license key and machine id.
        /// </summary>
        /// <param name="licenseKey">License key.</param>
        /// <returns>Request URI.</returns>
        protected virtual Uri ConstructRequestUri(string licenseKey)
        {
            // new Uri(BaseUri, path) resolves relative to the base. A base path of /api/licenses/
            // with key K1 and machine M1 gives /api/licenses/K1/M1. Without the trailing slash,
            // the last segment is replaced, giving /api/K1/M1.
            var path = $"{licenseKey}/{MachineId}";
            return new Uri(BaseUri, path);
        }

        public async Task<LicenseEncrypted> GetLicenseAsync(string licenseKey)
        {
            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName()))
            {
                try
                {
                    var requestUri = ConstructRequestUri(licenseKey);
                    var requestResult = await SendRequest(requestUri, CancellationToken.None);

                    if (!requestResult.IsSuccessful)
                    {
                        _logger.Notice("Getting license request failed (HTTP error).");

                        return null;
                    }

                    // Returns null for a blank body or an object with no response member.
                    // Malformed JSON makes it throw, which lands in the catch below.
                    var serverResponse = DeserializeResponse(requestResult.Data);

                    if (serverResponse == null)
                    {
                        return null;
                    }

                    // Any status other than Success, including the Error default for a missing
                    // status, is logged with ErrorMessage and yields null.
                    if (serverResponse.Status == ResponseStatus.Success)
                    {
                        return serverResponse.Data;
                    }

                    _logger.Info("The response received from Licensing service indicates failure. Status: {0}, error: {1}",
                        serverResponse.Status, serverResponse.ErrorMessage);

                    return null;
                }
                catch (Exception e)
                {
                    // Timeouts, cancellations and deserialization errors all end here, so callers
                    // see null rather than an exception.
                    _logger.Error(e, "Failed to get the license data.");
                    return null;
                }
            }
        }

        public async Task<ImageData> GetImageAsync(string imageUrl)
        {
            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName()))
            {
                try
                {
                    // imageUrl must be absolute, or this throws and the method returns null. This
                    // download is not bound to the Timeout property.
                    var requestUri = new Uri(imageUrl);
                    var imageResult = await _client.GetByteArrayAsync(requestUri);
                    // Format is the text after the last '.' in the whole URL, lowercased. A URL
                    // ending in logo.PNG yields png, and one with no dot yields an empty string.
                    var ixdot = imageUrl.LastIndexOf('.');

                    return new ImageData
                    {
                        Base64 = Convert.ToBase64String(imageResult),
                        Format = ixdot == -1 ? string.Empty : imageUrl.Substring(ixdot + 1).ToLower()
                    };
                }
                catch (Exception e)
                {
                    _logger.Error(e, "An error has occured while getting image by licensing.");
                    return null;
                }
            }
        }

        private static Response<LicenseEncrypted> DeserializeResponse(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return null;
            }

            try
            {
                // The passed StringEnumConverter serves enum members without their own converter
                // attribute, so Status keeps its attribute converter. A JSON null body gives a
                // null envelope, so .Response throws and is wrapped below.
                return JsonConvert
                    .DeserializeObject<ResponseEnvelope<LicenseEncrypted>>(json, new StringEnumConverter())
                    .Response;
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error deserializing response. Json provided: {0}", json);
                // The wrapper keeps the original as InnerException. GetLicenseAsync catches it,
                // logs again and returns null.
                throw new Exception("Couldn't deserialize response.", e);
            }
        }

        /// <summary>
        /// IsSuccessful mirrors the HTTP status code. Data holds the body text only on success and
        /// stays null otherwise.
        /// </summary>
        protected class RequestResult
        {
            public bool IsSuccessful { get; set; }
            public string Data { get; set; }
        }
    }
}
