/*
 * Gets an access token with the OAuth client-credentials grant. Settings supply the login URL,
 * client id, secret and audience. The token endpoint's raw JSON is deserialized into a Token, and
 * the expiry is set from its ExpiresIn. Every failure except cancellation is logged and leaves the
 * fields untouched, so the base Authenticate reports it by throwing.
 */
namespace QuadeTra.LiveStats.Webapi.Client.Authentication
{
    using QuadeTra.LiveStats.Webapi.Client.Adapters;
    using QuadeTra.LiveStats.Webapi.Client.Authentication.Models;
    using QuadeTra.LiveStats.Webapi.Client.Settings;
    using IdentityModel.Client;
    using Microsoft.Extensions.Options;
    using Newtonsoft.Json;

    internal sealed class ClientCredentialsAuthenticationHandler : AuthenticationHandler
    {
        private readonly IOptions<WebapiClientCredentialsSettings> _options;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ILogger _logger;

        public ClientCredentialsAuthenticationHandler(IOptions<WebapiClientCredentialsSettings> options, IHttpClientFactory httpClientFactory, ILogger logger)
        {
            _options = options;
            _httpClientFactory = httpClientFactory;
            _logger = logger;
        }

        protected override async Task AuthenticateInternal(Guid correlationId, CancellationToken cancellationToken)
        {
            var client = _httpClientFactory.Create("auth-http-client");
            var configuration = new ClientCredentialsTokenRequest
            {
                RequestUri = new Uri(_options.Value.LoginUrl),
                ClientId = _options.Value.ClientId,
                ClientSecret = _options.Value.ClientSecret,
            };
            // Sent as an extra form parameter alongside the standard client-credentials fields.
            configuration.Parameters.Add("audience", _options.Value.Audience);

            try
            {
                var tokenResponse = await client.RequestClientCredentialsTokenAsync(configuration, cancellationToken);

                if (tokenResponse.IsError)
                {
                    _logger.LogError("Error while getting access token. {error}", tokenResponse.ErrorDescription);
                    return;
                }

                if (tokenResponse.Raw is null)
                {
                    _logger.LogError("Error while deserializing access token. Raw response is empty");
                    return;
                }

                // Deserialized from the raw body with the shared camel-case settings, so Token's
                // properties must map to the response's JSON keys.
                var accessToken = JsonConvert.DeserializeObject<Token>(tokenResponse.Raw, JsonSettings);

                if (accessToken is null)
                {
                    _logger.LogError("Error while deserializing access token");
                    return;
                }

                _logger.LogInformation("Access token was recieved");

                Token = accessToken;
                // Expiry counts from when the response is handled, not from when the token was
                // issued; for example, ExpiresIn 3600 gives UtcNow plus one hour.
                ExpirationTime = DateTime.UtcNow.Add(TimeSpan.FromSeconds(Token.ExpiresIn));
            }
            catch (OperationCanceledException ex)
            {
                _logger.LogWarning(ex, "Canceled while receiving access token ");
                // Rethrown so that a cancelled call ends Authenticate with the cancellation; the
                // base finally block still releases the lock.
                throw;
            }
            catch (Exception ex)
            {
                // Swallowed after logging. The base Authenticate then throws because no valid
                // token was set.
                _logger.LogError(ex, "Error while getting access token");
            }
        }
    }
}
