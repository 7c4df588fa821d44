/*
 * Exposes two client-callable SignalR hub methods that log and then forward login and logout
 * notifications to the user authentication service.
 */
using QuadeTra.LiveStats.Authentication;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Hubs.Authentication;

public class AuthenticationHub : Hub<IAuthenticationHubClient>
{
    private readonly IUserAuthenticationService _authenticationService;
    private readonly ILogger<AuthenticationHub> _logger;

    public AuthenticationHub(
        IUserAuthenticationService authenticationService,
        ILogger<AuthenticationHub> logger)
    {
        _authenticationService = authenticationService;
        _logger = logger;
    }

    public void UserLoggedIn(RequestMetadata requestMetadata, string base64token)
    {
        _logger.LogInformation("User logged in.");
        // The token is not decoded or checked here; it is passed to the service exactly as
        // received.
        _authenticationService.SetAccessToken(base64token);
    }

    public void UserLoggedOut(RequestMetadata requestMetadata)
    {
        _logger.LogInformation("User logged out.");
        _authenticationService.Revoke();
    }
}
