namespace QuadeTra.LiveStats.Webapi.Client.Authentication;

/// <summary>
/// The user token while a user is logged in, the stream key token otherwise.
/// </summary>
public interface ICompositeAuthenticationHandler : IAuthenticationHandler
{
    bool IsUserLoggedIn { get; }

    void SetAccessToken(string token);
}
