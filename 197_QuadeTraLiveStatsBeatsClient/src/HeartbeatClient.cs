/*
 * Posts one heartbeat as camel-cased JSON to a single configured endpoint and turns failures
 * during the request into a HeartbeatClientException that carries a per-call correlation ID. The
 * constructor resolves the endpoint and the optional key once. SendHeartbeatAsync builds the
 * request and adds headers. On a non-success status it asks TryGetErrorDataFromResponse for a
 * structured error body. The static serializer settings are used both to write heartbeats and to
 * read error bodies, so both sides follow the same naming and enum rules.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Beats.DataContracts;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace QuadeTra.LiveStats.Beats.Client
{
    /// <summary>
    /// The <see cref="IHeartbeatClient"/> implementation
    /// that just one-way sends the data to the Heartbeat API.
    /// </summary>
    public class HeartbeatClient : IHeartbeatClient
    {
        private static readonly JsonSerializerSettings SerializerSettings;
        private readonly HttpClient httpClient;
        private readonly ILogger<HeartbeatClient> logger;
        private readonly Uri apiEndpoint;
        private readonly string apiKey;

        static HeartbeatClient()
        {
            // Property names are camel-cased and enums are written as their names rather than
            // numbers; ErrorResponse bodies are read with these same settings.
            SerializerSettings = new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() };
            SerializerSettings.Converters.Add(new StringEnumConverter());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HeartbeatClient"/> class.
        /// </summary>
        /// <param name="httpClient">HTTP Client instance.</param>
        /// <param name="options">Configuration options.</param>
        /// <param name="logger">Logger.</param>
        public HeartbeatClient(
            HttpClient httpClient,
            IOptions<HeartbeatClientOptions> options,
            ILogger<HeartbeatClient> logger)
        {
            this.httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
            var opts = options?.Value ?? throw new ArgumentNullException(nameof(options));
            // This throws at construction if Endpoint is null or not an absolute URI. Options must
            // therefore be post-configured and valid before this client is resolved.
            this.apiEndpoint = new Uri(opts.Endpoint, UriKind.Absolute);
            // A blank or whitespace key becomes null, and a null key means the API key header is
            // left off each request.
            this.apiKey = string.IsNullOrWhiteSpace(opts.ApiKey) ? null : opts.ApiKey;
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <inheritdoc/>
        public async Task SendHeartbeatAsync(Heartbeat heartbeat, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // A fresh ID per call ties together the debug and error log lines, the request header
            // and any thrown exception.
            var correlationId = Guid.NewGuid().ToString();
            logger.LogDebug("Sending heartbeat: {@Heartbeat}, {CorrelationId}", heartbeat, correlationId);

            try
            {
                var content = JsonConvert.SerializeObject(heartbeat, SerializerSettings);
                var request = new HttpRequestMessage(HttpMethod.Post, this.apiEndpoint)
                {
                    Content = new StringContent(content),
                };
                request.Headers.Add(Headers.CorrelationId, correlationId);
                if (this.apiKey != null)
                {
                    request.Headers.Add(Headers.ApiKey, this.apiKey);
                }

                var response = await httpClient.SendAsync(request, cancellationToken);
                if (response.IsSuccessStatusCode)
                {
                    logger.LogDebug("Heartbeat sent: {@Heartbeat}, {CorrelationId}", heartbeat, correlationId);
                    return;
                }

                // This is reached only on a non-success status. A parsed error body produces
                // HeartbeatApiException; otherwise EnsureSuccessStatusCode throws
                // HttpRequestException.
                var responseError = await TryGetErrorDataFromResponse(response);
                if (responseError != null)
                {
                    logger.LogError("Beats API indicated error: {@ErrorData}", responseError);
                    throw new HeartbeatApiException(
                        $"Beats API indicated error: {(int)response.StatusCode} ({response.ReasonPhrase})",
                        responseError);
                }

                response.EnsureSuccessStatusCode();
            }
            catch (Exception ex)
            {
                // Everything thrown inside the try is wrapped here with the original as the inner
                // exception. That includes the HeartbeatApiException above, network errors and
                // cancellation during SendAsync. A token that is already cancelled is rejected
                // before the try and is not wrapped.
                logger.LogError(ex, "Error sending heartbeat: {@Heartbeat}, {CorrelationId}", heartbeat, correlationId);
                throw new HeartbeatClientException("Error sending heartbeat " + correlationId, correlationId, ex);
            }
        }

        /// <summary>
        /// Returns null when there is no content, an empty body, malformed JSON, or a body with no
        /// error object; the caller then falls back to the plain status check. Exceptions other
        /// than JsonException still propagate to the caller's catch.
        /// </summary>
        private static async Task<ErrorData> TryGetErrorDataFromResponse(HttpResponseMessage response)
        {
            try
            {
                var content = response.Content;
                if (content == null)
                {
                    return null;
                }

                var responseBody = await content.ReadAsStringAsync();
                if (!string.IsNullOrEmpty(responseBody))
                {
                    var result = JsonConvert.DeserializeObject<ErrorResponse>(responseBody, SerializerSettings);
                    return result?.Error;
                }
            }
            catch (JsonException)
            {
            }

            return null;
        }

        private static class Headers
        {
            public const string CorrelationId = "X-Correaltion-ID";
            public const string ApiKey = "X-API-Key";
        }
    }
}
