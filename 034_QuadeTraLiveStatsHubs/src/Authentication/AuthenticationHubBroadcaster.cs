/*
 * Pushes the user's current permissions to hub clients whenever the authentication service reports
 * a change in login status. The subscription is made in the constructor and removed in Dispose.
 * The instance must therefore be disposed for the service to stop holding and calling it.
 */
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Authentication;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Hubs.Authentication;

[ExcludeFromCodeCoverage(Justification = "SonarQube incorrectly claims no coverage on this class.")]
public sealed class AuthenticationHubBroadcaster : HubBroadcaster<AuthenticationHub, IAuthenticationHubClient>, IDisposable
{
    private bool _disposed;
    private readonly IUserAuthenticationService _authenticationService;

    public AuthenticationHubBroadcaster(
        IHubContext<AuthenticationHub, IAuthenticationHubClient> context,
        IUserAuthenticationService authenticationService)
        : base(context)
    {
        _authenticationService = authenticationService;
        _authenticationService.UserLoginStatusChanged += HandleLoginStatusChanged;
    }

    #region Event Handlers

    private void HandleLoginStatusChanged(object sender, UserLoginStatusEventArgs e)
    {
        // Permissions are fetched from the service at the time of the event rather than taken from
        // the event arguments.
        CallOnClients(c => c.OnUserPermissionsUpdated(_authenticationService.GetPermissions()));
    }

    #endregion

    #region IDisposable Members

    private void Dispose(bool disposing)
    {
        // This flag makes a second Dispose call do nothing, so the handler is removed only once.
        if (!_disposed)
        {
            if (disposing)
            {
                _authenticationService.UserLoginStatusChanged -= HandleLoginStatusChanged;
            }

            _disposed = true;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion
}
