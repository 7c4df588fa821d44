/*
 * Switches between two handlers. While the external-credentials handler reports IsLoggedIn, token,
 * permission and expiry calls go to it; otherwise they go to the stream-key handler.
 * SetAccessToken feeds the external handler and SetStreamKeyAuthenticationRequest feeds the
 * stream-key one. ClearToken resets both, which also ends the external login.
 */
namespace QuadeTra.LiveStats.Webapi.Client.Authentication
{
    using QuadeTra.LiveStats.Webapi.Client.Authentication.Models;

    internal sealed class CompositeAuthenticationHandler : ICompositeAuthenticationHandler
    {
        private readonly IStreamKeyAuthenticationHandler _streamKeyHandler;
        private readonly IExternalCredentialsAuthenticationHandler _externalCredentialsHandler;

        public bool IsUserLoggedIn => _externalCredentialsHandler.IsLoggedIn;

        public CompositeAuthenticationHandler(IStreamKeyAuthenticationHandler streamKeyHandler, IExternalCredentialsAuthenticationHandler externalCredentialsHandler)
        {
            _streamKeyHandler = streamKeyHandler;
            _externalCredentialsHandler = externalCredentialsHandler;
        }

        public Task<Token> Authenticate(Guid correlationId, CancellationToken cancellationToken)
        {
            return !_externalCredentialsHandler.IsLoggedIn
                     ? _streamKeyHandler.Authenticate(correlationId, cancellationToken)
                     : _externalCredentialsHandler.Authenticate(correlationId, cancellationToken);
        }

        public void ClearToken()
        {
            _externalCredentialsHandler.ClearToken();
            _streamKeyHandler.ClearToken();
        }

        public IReadOnlySet<string> GetPermissions()
        {
            return !_externalCredentialsHandler.IsLoggedIn
                     ? _streamKeyHandler.GetPermissions()
                     : _externalCredentialsHandler.GetPermissions();
        }

        public bool IsAuthenticated()
        {
            return !_externalCredentialsHandler.IsLoggedIn
                     ? ((IAuthenticationHandler)_streamKeyHandler).IsAuthenticated()
                     : _externalCredentialsHandler.IsAuthenticated();
        }

        public bool IsAuthenticated(StreamKeyAuthenticationRequest request)
        {
            // A valid external token is accepted for any request. The stream-key check applies
            // only while no external login is active, so an expired external login gives false
            // even if the stream-key token matches.
            return _externalCredentialsHandler.IsAuthenticated() ||
                   !_externalCredentialsHandler.IsLoggedIn && _streamKeyHandler.IsAuthenticated(request);
        }

        public bool IsTokenExpired()
        {
            return !_externalCredentialsHandler.IsLoggedIn
                     ? _streamKeyHandler.IsTokenExpired()
                     : _externalCredentialsHandler.IsTokenExpired();
        }

        public void SetAccessToken(string token)
        {
            _externalCredentialsHandler.SetAccessToken(token);
        }

        public void SetStreamKeyAuthenticationRequest(StreamKeyAuthenticationRequest request)
        {
            _streamKeyHandler.Request = request;
        }
    }
}
