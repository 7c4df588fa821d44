/*
 * Shared HTTP plumbing for data-warehouse clients. Each instance owns one HttpClient that lives
 * until Dispose, an absolute base URI that every request path is resolved against, and a
 * per-request timeout. SendRequest serializes an optional body to JSON and sends it under a
 * timeout linked with the caller's token. It returns the status outcome and body text without
 * throwing on non-success codes. DeserializeFailureData decodes error bodies separately.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients
{
    public abstract class RestClientBase : IDisposable
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<RestClientBase>();
        private readonly JsonSerializerSettings _serializerSettings;
        private readonly Uri _baseUri;
        private readonly TimeSpan _timeout;
        private readonly HttpClient _client;
        private bool _disposed;

        protected RestClientBase(Uri baseUri, TimeSpan timeout, JsonSerializerSettings serializerSettings = null)
        {
            Guard.ArgumentNotNull(baseUri, nameof(baseUri));
            if (!baseUri.IsAbsoluteUri)
            {
                // Relative base URIs are rejected because the new Uri(base, relative) call in
                // ConstructRequestUri needs an absolute base.
                throw new ArgumentException("Specified URI must be in absolute form.", nameof(baseUri));
            }

            _baseUri = baseUri;
            _timeout = timeout;
            _client = new HttpClient();
            // Without caller settings, enums are written as names through StringEnumConverter.
            _serializerSettings = serializerSettings ?? GetDefaultSerializerSettings();
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            Dispose(true);
            GC.SuppressFinalize(this);

            // The flag is set only after cleanup, so a second Dispose returns early, and
            // EnsureNotDisposed then refuses further work.
            _disposed = true;
        }

        protected void EnsureNotDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(RestClientBase));
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _client?.Dispose();
            }
        }

        protected async Task<DataWarehouseResult> SendRequest(
             Uri requestUri,
             HttpMethod method,
             CancellationToken cancellationToken,
             object bodyContent = null)
        {
            var request = CreateRequestMessage(method, requestUri);

            if (bodyContent != null)
            {
                var jsonContent = JsonConvert.SerializeObject(bodyContent, _serializerSettings);
                // StringContent is created with the JSON media type, so the body is labelled as JSON.
                request.Content = new StringContent(jsonContent, System.Text.Encoding.UTF8, "application/json");
            }

            // Set request timeout explicitly rather than using native Timeout property.
            using var timeoutCancellationTokenSource = new CancellationTokenSource(_timeout);
            using var linkedCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeoutCancellationTokenSource.Token);
            // Whichever fires first, the caller's token or the timeout, cancels the send.
            // HttpClient.Timeout is left at its default, so it can still end a request sooner.
            var raceForCancellationTokenCancellation = await _client.SendAsync(request, linkedCancellationTokenSource.Token)
                .ConfigureAwait(false);

            // The body is read with the same linked token, so the timeout also covers the
            // download. The body is read even for error statuses.
            var responseString = await raceForCancellationTokenCancellation.Content.ReadAsStringAsync(linkedCancellationTokenSource.Token).ConfigureAwait(false);

            // IsSuccessStatusCode means any 2xx code. Other codes come back as IsSuccessful false
            // with their body, and no exception is thrown.
            var result = new DataWarehouseResult
            {
                IsSuccessful = raceForCancellationTokenCancellation.IsSuccessStatusCode,
                Data = responseString
            };

            return result;
        }

        protected virtual HttpRequestMessage CreateRequestMessage(HttpMethod method, Uri requestUri)
        {
            return new HttpRequestMessage(method, requestUri);
        }

        protected Uri ConstructRequestUri(string relativePath)
        {
            // Standard URI resolution: a path with a leading slash replaces the whole base path,
            // while one without a leading slash replaces only the part after the base's last
            // slash.
            return new Uri(_baseUri, relativePath);
        }

        protected static FailureData DeserializeFailureData(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return null;
            }

            try
            {
                // Expects {"response":{"data":{...}}} and reads error names as enum names. A
                // missing "response" object throws on the next line and, like any other failure,
                // is logged and gives null.
                var messageEnvelope = JsonConvert.DeserializeObject<ResponseEnvelope<FailureData>>(json, new StringEnumConverter());

                return messageEnvelope.Response.Data;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error on deserializing failure information. Json provided: {0}", json);
                return null;
            }
        }

        private static JsonSerializerSettings GetDefaultSerializerSettings()
        {
            return new JsonSerializerSettings
            {
                Converters = { new StringEnumConverter() }
            };
        }

        /// <summary>
        /// Immutable result of SendRequest: an init-only success flag and the raw response text.
        /// </summary>
        protected sealed class DataWarehouseResult
        {
            public bool IsSuccessful { get; init; }
            public string Data { get; init; }
        }
    }
}
