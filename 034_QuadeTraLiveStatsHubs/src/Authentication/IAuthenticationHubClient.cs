/*
 * Client callback that receives the user's updated set of permission strings.
 */
namespace QuadeTra.LiveStats.Hubs.Authentication;

public interface IAuthenticationHubClient
{
    Task OnUserPermissionsUpdated(IReadOnlySet<string> permissions);
}
