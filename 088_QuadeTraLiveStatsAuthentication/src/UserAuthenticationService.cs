/*
 * Authenticates only with an externally supplied user token, and any stream key passed in is
 * ignored. SetAccessToken stores the token on the external-credentials handler; on first login it
 * also fills the user session and raises UserLoginStatusChanged, and Revoke undoes both.
 * Authenticate, ReAuthenticate and GetToken throw UnsupportedAuthenticationOperation until the
 * handler reports authenticated, and GetToken then asks the handler for a token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Authentication.Exceptions;
using QuadeTra.LiveStats.Webapi.Client.Authentication;
using QuadeTra.LiveStats.Webapi.Client.Authentication.Models;

namespace QuadeTra.LiveStats.Authentication;

public sealed class UserAuthenticationService : IUserAuthenticationService
{
    private readonly IExternalCredentialsAuthenticationHandler _externalCredentialsHandler;
    private readonly IUserAuthenticationSessionInitializer _userAuthenticationSessionInitializer;

    public UserAuthenticationService(IExternalCredentialsAuthenticationHandler externalCredentialsHandler,
        IUserAuthenticationSessionInitializer userAuthenticationSessionInitializer)
    {
        ArgumentNullException.ThrowIfNull(externalCredentialsHandler);
        ArgumentNullException.ThrowIfNull(userAuthenticationSessionInitializer);
        _externalCredentialsHandler = externalCredentialsHandler;
        _userAuthenticationSessionInitializer = userAuthenticationSessionInitializer;
    }

    public event EventHandler<UserLoginStatusEventArgs>? UserLoginStatusChanged;

    public void SetAccessToken(string token)
    {
        // Read before the token is set, so a refresh while logged in only replaces the token
        // without re-initializing the session or raising the event.
        var isLoggedIn = _externalCredentialsHandler.IsLoggedIn;
        _externalCredentialsHandler.SetAccessToken(token);
        if (!isLoggedIn)
        {
            _userAuthenticationSessionInitializer.Initialize(token);
            UserLoginStatusChanged?.Invoke(this, new UserLoginStatusEventArgs { IsLoggedIn = true });
        }
    }

    public Task Authenticate(string streamKey, Guid correlationId, CancellationToken cancellationToken)
    {
        // Checks only that a user token is usable; the stream key, correlation id and cancellation
        // token go unused.
        if (!_externalCredentialsHandler.IsAuthenticated())
        {
            throw new UnsupportedAuthenticationOperation("User authentication is required. No external credentials (user token) have been provided.");
        }
        return Task.CompletedTask;
    }

    public Task ReAuthenticate(string streamKey, Guid correlationId, CancellationToken cancellationToken)
    {
        if (!_externalCredentialsHandler.IsAuthenticated())
        {
            throw new UnsupportedAuthenticationOperation("User authentication is required. No external credentials (user token) have been provided.");
        }
        return Task.CompletedTask;
    }

    public void Revoke()
    {
        // Read before ClearToken, so the session is cleared and logout reported only when a user
        // was logged in.
        var isLoggedIn = _externalCredentialsHandler.IsLoggedIn;
        _externalCredentialsHandler.ClearToken();
        if (isLoggedIn)
        {
            _userAuthenticationSessionInitializer.Clear();
            UserLoginStatusChanged?.Invoke(this, new UserLoginStatusEventArgs { IsLoggedIn = false });
        }
    }

    /// <summary>
    /// Does nothing: this service holds no stream-key tokens.
    /// </summary>
    public void RevokeFixtureTokens()
    {
    }

    public bool IsAuthenticated()
    {
        return _externalCredentialsHandler.IsAuthenticated();
    }

    public async Task<Token> GetToken(Guid correlationId, CancellationToken cancellationToken)
    {
        if (!_externalCredentialsHandler.IsAuthenticated())
        {
            throw new UnsupportedAuthenticationOperation("User authentication is required. No external credentials (user token) have been provided.");
        }
        try
        {
            return await _externalCredentialsHandler.Authenticate(correlationId, cancellationToken);
        }
        catch (UnsupportedAuthenticationOperation)
        {
            throw;
        }
        catch (Exception exception)
        {
            throw new UserAuthenticationException("User authentication failed. External credentials are required.", exception);
        }
    }

    public IReadOnlySet<string> GetPermissions()
    {
        return _externalCredentialsHandler.GetPermissions();
    }
}
