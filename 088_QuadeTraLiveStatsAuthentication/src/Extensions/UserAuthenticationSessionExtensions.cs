/*
 * Wraps GetUserId in the Try pattern: true with a non-null id, otherwise false.
 */
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.Authentication.Extensions;

public static class UserAuthenticationSessionExtensions
{
    public static bool TryGetUserId(this IUserAuthenticationSession session, [NotNullWhen(true)] out string? userId)
    {
        userId = session.GetUserId();
        return userId != null;
    }
}
