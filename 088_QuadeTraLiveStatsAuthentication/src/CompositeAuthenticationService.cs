/*
 * Combines user-token and stream-key authentication behind one service, and a logged-in user takes
 * precedence. A user token passes through SetAccessToken to the composite handler and the session
 * initializer, and UserLoginStatusChanged is raised. While the handler reports a logged-in user,
 * Authenticate and ReAuthenticate do nothing; otherwise they forward to the stream-key service.
 * Tokens, permissions and authentication state are read from the composite handler.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Webapi.Client.Authentication;
using QuadeTra.LiveStats.Webapi.Client.Authentication.Models;

namespace QuadeTra.LiveStats.Authentication;

public sealed class CompositeAuthenticationService : IUserAuthenticationService,
    IAuthenticationService
{
    private readonly ICompositeAuthenticationHandler _authenticationHandler;
    private readonly IStreamKeyAuthenticationService _streamKeyAuthenticationService;
    private readonly IUserAuthenticationSessionInitializer _userAuthenticationSessionInitializer;

    public event EventHandler<UserLoginStatusEventArgs>? UserLoginStatusChanged;

    public CompositeAuthenticationService(ICompositeAuthenticationHandler authenticationHandler,
        IStreamKeyAuthenticationService streamKeyAuthenticationService,
        IUserAuthenticationSessionInitializer userAuthenticationSessionInitializer)
    {
        _authenticationHandler = authenticationHandler;
        _streamKeyAuthenticationService = streamKeyAuthenticationService;
        _userAuthenticationSessionInitializer = userAuthenticationSessionInitializer;
    }

    public void SetAccessToken(string token)
    {
        _authenticationHandler.SetAccessToken(token);
        _userAuthenticationSessionInitializer.Initialize(token);
        // Raised on every call with IsLoggedIn true, even when a user was already logged in.
        UserLoginStatusChanged?.Invoke(this, new UserLoginStatusEventArgs { IsLoggedIn = true });
    }

    public bool IsAuthenticated()
    {
        return _authenticationHandler.IsAuthenticated();
    }

    public Task Authenticate(string streamKey, Guid correlationId, CancellationToken cancellationToken)
    {
        // A logged-in user overrides stream-key authentication, so the stream key is ignored and
        // the task completes at once.
        if (_authenticationHandler.IsUserLoggedIn)
        {
            return Task.CompletedTask;
        }
        return _streamKeyAuthenticationService.Authenticate(streamKey, correlationId, cancellationToken);
    }

    public Task ReAuthenticate(string streamKey, Guid correlationId, CancellationToken cancellationToken)
    {
        if (_authenticationHandler.IsUserLoggedIn)
        {
            return Task.CompletedTask;
        }
        return _streamKeyAuthenticationService.ReAuthenticate(streamKey, correlationId, cancellationToken);
    }

    public void Revoke()
    {
        // Read before ClearToken, so the login state from before clearing decides whether the
        // session is cleared and logout is reported; the token is cleared either way.
        var isUserLoggedIn = _authenticationHandler.IsUserLoggedIn;
        _authenticationHandler.ClearToken();
        if (isUserLoggedIn)
        {
            _userAuthenticationSessionInitializer.Clear();
            UserLoginStatusChanged?.Invoke(this, new UserLoginStatusEventArgs { IsLoggedIn = false });
        }
    }

    public void RevokeFixtureTokens()
    {
        // Only stream-key tokens are dropped; a user token in the composite handler stays.
        _streamKeyAuthenticationService.Revoke();
    }

    public async Task<Token> GetToken(Guid correlationId, CancellationToken cancellationToken)
    {
        // When a user is logged in but the handler does not report authenticated, a Token of empty
        // strings and -1 is returned without calling the handler.
        if (_authenticationHandler.IsUserLoggedIn && !_authenticationHandler.IsAuthenticated())
        {
            return new Token("", "", -1, "");
        }
        else
        {
            return await _authenticationHandler.Authenticate(correlationId, cancellationToken);
        }
    }

    public IReadOnlySet<string> GetPermissions()
    {
        return _authenticationHandler.GetPermissions();
    }
}
