/*
 * Gets a token by POSTing the stored StreamKeyAuthenticationRequest, mapped to the contract
 * AuthenticationRequest, as camel-case JSON to BaseUrl plus api/v1/authentication/token, with the
 * API key and correlation id in headers. Request must be set first; the composite handler sets it.
 * The response body becomes the Token, and its ExpiresIn sets the expiry.
 */
namespace QuadeTra.LiveStats.Webapi.Client.Authentication
{
    using System.Net.Http.Headers;
    using System.Text;
    using Extensions;
    using QuadeTra.LiveStats.Authentication.Contracts.V1;
    using QuadeTra.LiveStats.Webapi.Client.Adapters;
    using QuadeTra.LiveStats.Webapi.Client.Authentication.Models;
    using QuadeTra.LiveStats.Webapi.Client.Exceptions;
    using QuadeTra.LiveStats.Webapi.Client.Settings;
    using Microsoft.Extensions.Options;
    using Newtonsoft.Json;

    internal sealed class StreamKeyAuthenticationHandler : AuthenticationHandler, IStreamKeyAuthenticationHandler
    {
        private readonly IOptions<WebapiClientSettings> _options;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ILogger _logger;

        public StreamKeyAuthenticationRequest? Request { get; set; }

        public StreamKeyAuthenticationHandler(IOptions<WebapiClientSettings> options, IHttpClientFactory httpClientFactory, ILogger logger)
        {
            _options = options;
            _httpClientFactory = httpClientFactory;
            _logger = logger;
        }

        protected override async Task AuthenticateInternal(Guid correlationId, CancellationToken cancellationToken)
        {
            var client = _httpClientFactory.Create("auth-http-client");
            var uri = BuildUrl();
            // Built before the try block, so a missing Request throws WebapiAuthorizationException
            // out of Authenticate instead of being logged and swallowed.
            var request = BuildRequest();

            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(request, JsonSettings), Encoding.UTF8, "application/json");
                using var httpRequest = new HttpRequestMessage(HttpMethod.Post, uri) { Content = content };
                // SetHeader replaces any existing value, so each of these headers is sent exactly
                // once.
                httpRequest.Headers.SetHeader("Correlation-ID", correlationId.ToString());
                httpRequest.Headers.SetHeader("x-api-key", _options.Value.ApiKey);

                using var httpResponse = await client.SendAsync(httpRequest, cancellationToken);
                // The response is checked before its body is read. If the check throws, the
                // general catch below logs the exception.
                await ErrorChecker.Check(httpResponse);

                var accessToken = JsonConvert.DeserializeObject<Models.Token>(await httpResponse.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false), JsonSettings);

                if (accessToken is null)
                {
                    _logger.LogError("Error while deserializing access token.");
                    return;
                }

                _logger.LogInformation("Access token was received.");

                Token = accessToken;
                // Expiry counts from when the response is handled; for example, ExpiresIn 600
                // gives UtcNow plus ten minutes.
                ExpirationTime = DateTime.UtcNow.Add(TimeSpan.FromSeconds(Token.ExpiresIn));
            }
            catch (OperationCanceledException ex)
            {
                _logger.LogWarning(ex, "Canceled while receiving access token.");
                throw;
            }
            catch (Exception ex)
            {
                // Swallowed after logging, so the base Authenticate throws for the missing token.
                _logger.LogError(ex, "Error while receiving access token.");
            }
        }

        public bool IsAuthenticated(StreamKeyAuthenticationRequest request)
        {
            // A token counts only while the stored Request equals, by ==, the one asked about.
            // Setting a different Request makes this false without clearing the token.
            return IsAuthenticated() && Request == request;
        }

        private Uri BuildUrl()
        {
            var url = _options.Value.BaseUrl;

            // Adds a missing trailing slash so the path is appended; for example, a BaseUrl ending
            // in "/v2" becomes ".../v2/api/v1/authentication/token".
            if (!url.EndsWith("/"))
            {
                url += "/";
            }

            return new Uri(url + "api/v1/authentication/token");
        }

        private AuthenticationRequest BuildRequest()
        {
            return Request is null
                     ? throw new WebapiAuthorizationException("Stream Key authentication request is empty")
                     : new AuthenticationRequest()
                     {
                         SportId = Request!.SportId,
                         League = Request!.League,
                         StreamKey = Request!.StreamKey,
                         Support = Request!.IsSupport,
                         ApplicationId = Request!.ApplicationId,
                     };
        }
    }
}
