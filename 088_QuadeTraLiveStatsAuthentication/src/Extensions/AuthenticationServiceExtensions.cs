/*
 * Reports whether the service's current permission set contains the given permission string.
 */
namespace QuadeTra.LiveStats.Authentication.Extensions;

public static class AuthenticationServiceExtensions
{
    public static bool Allows(this IAuthenticationService value, string permission)
    {
        return value.GetPermissions().Contains(permission);
    }
}
