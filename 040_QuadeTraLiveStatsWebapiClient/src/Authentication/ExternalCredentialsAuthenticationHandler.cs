/*
 * Holds a JWT supplied by the caller instead of fetching one. SetAccessToken parses it, stores it
 * as the Token with its ValidTo as expiry, and marks the handler logged in until ClearToken. The
 * token cannot be renewed, so once it expires the base Authenticate reaches AuthenticateInternal,
 * which throws InvalidOperationException.
 */
namespace QuadeTra.LiveStats.Webapi.Client.Authentication
{
    using QuadeTra.LiveStats.Webapi.Client.Authentication.Models;
    using Microsoft.IdentityModel.JsonWebTokens;
    using System.Linq;

    internal sealed class ExternalCredentialsAuthenticationHandler : AuthenticationHandler, IExternalCredentialsAuthenticationHandler
    {
        private readonly JsonWebTokenHandler _jwtHandler;
        private readonly ILogger<IExternalCredentialsAuthenticationHandler> _logger;

        public ExternalCredentialsAuthenticationHandler(ILogger<IExternalCredentialsAuthenticationHandler> logger)
        {
            _jwtHandler = new JsonWebTokenHandler();
            _logger = logger;
        }

        public bool IsLoggedIn { get; private set; }

        public void SetAccessToken(string accessToken)
        {
            // An unreadable token is logged and ignored, leaving any previous token and login
            // state as they were.
            if (!_jwtHandler.CanReadToken(accessToken))
            {
                _logger.LogWarning("Received invalid access token.");
                return;
            }

            var token = _jwtHandler.ReadJsonWebToken(accessToken);
            var scope = token.Claims.FirstOrDefault(c => c.Type == "scope")?.Value ?? "";
            // Whole seconds left, rounded down. For example, 90.7 seconds to ValidTo gives 90, and
            // a ValidTo already past gives a negative value.
            var expiresInSeconds = (int)Math.Floor((token.ValidTo - DateTime.UtcNow).TotalSeconds);

            IsLoggedIn = true;
            Token = new Token(accessToken, scope, expiresInSeconds, token.Typ);
            ExpirationTime = token.ValidTo;
        }

        public override void ClearToken()
        {
            IsLoggedIn = false;
            base.ClearToken();
        }

        protected override Task AuthenticateInternal(Guid correlationId, CancellationToken cancellationToken)
        {
            throw new InvalidOperationException("Internal authentication is not supported by this handler. Call LoggedIn to supply active tokens.");
        }
    }
}
