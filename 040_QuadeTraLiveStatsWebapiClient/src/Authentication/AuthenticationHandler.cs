/*
 * Base for the token handlers. Authenticate runs logins one at a time, calls the subclass's
 * AuthenticateInternal only when no unexpired token is held, and then returns the token or throws.
 * Subclasses fill the protected Token and ExpirationTime fields, which IsAuthenticated,
 * IsTokenExpired and GetPermissions read and ClearToken resets.
 */
namespace QuadeTra.LiveStats.Webapi.Client.Authentication
{
    using QuadeTra.LiveStats.Webapi.Client.Authentication.Models;
    using QuadeTra.LiveStats.Webapi.Client.Exceptions;
    using Microsoft.IdentityModel.JsonWebTokens;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    internal abstract class AuthenticationHandler : IAuthenticationHandler
    {
        /// <summary>
        /// Static, so one login runs at a time across every instance of every subclass, not just
        /// per handler.
        /// </summary>
        private static readonly SemaphoreSlim _loginLock = new(1, 1);

        protected static readonly JsonSerializerSettings JsonSettings =
            new()
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
            };

        protected Token? Token; // null means we don't have a token yet, so we don't have a value for the expiration time either

        protected DateTime? ExpirationTime;

        protected abstract Task AuthenticateInternal(Guid correlationId, CancellationToken cancellationToken);

        public async Task<Token> Authenticate(Guid correlationId, CancellationToken cancellationToken)
        {
            await _loginLock.WaitAsync(cancellationToken);

            try
            {
                // Checked inside the lock, so callers that queued behind a successful login reuse
                // its token instead of logging in again.
                if (!IsAuthenticated())
                {
                    await AuthenticateInternal(correlationId, cancellationToken); // This will re-login the user and update the token
                }

                // The client-credentials and stream-key subclasses log most failures and return
                // without a token, so this second check is what turns a failed login into a
                // WebapiAuthorizationException.
                return IsAuthenticated() ? Token!
                                         : throw new WebapiAuthorizationException("Authentication failed. No valid access token");
            }
            finally
            {
                _ = _loginLock.Release();
            }
        }

        public virtual void ClearToken()
        {
            Token = null;
            ExpirationTime = null;
        }

        public bool IsAuthenticated()
        {
            return Token != null && !IsTokenExpired();
        }

        public bool IsTokenExpired()
        {
            // A missing expiration counts as expired, and a token whose ExpirationTime equals
            // UtcNow is already expired.
            return ExpirationTime == null ||
                   ExpirationTime.HasValue && DateTime.UtcNow >= ExpirationTime.Value;
        }

        public IReadOnlySet<string> GetPermissions()
        {
            if (!IsAuthenticated())
            {
                return new HashSet<string>();
            }

            var jwt = new JsonWebTokenHandler().ReadJsonWebToken(Token!.AccessToken);

            return jwt.Claims.Where(c => c.Type == "permissions").Select(c => c.Value).ToHashSet();
        }
    }
}
