using QuadeTra.LiveStats.Webapi.Client.Authentication.Models;

namespace QuadeTra.LiveStats.Webapi.Client.Authentication;

/// <summary>
/// A token source: Authenticate returns a valid token, fetching a new one when none is held or
/// the held one has expired.
/// </summary>
public interface IAuthenticationHandler
{
    Task<Token> Authenticate(Guid correlationId, CancellationToken cancellationToken);

    void ClearToken();

    bool IsAuthenticated();

    bool IsTokenExpired();

    IReadOnlySet<string> GetPermissions();
}
