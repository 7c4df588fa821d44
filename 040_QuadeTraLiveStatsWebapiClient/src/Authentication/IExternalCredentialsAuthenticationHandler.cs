namespace QuadeTra.LiveStats.Webapi.Client.Authentication;

/// <summary>
/// Holds a user token supplied from outside; IsLoggedIn stays true until ClearToken.
/// </summary>
public interface IExternalCredentialsAuthenticationHandler : IAuthenticationHandler
{
    bool IsLoggedIn { get; }

    void SetAccessToken(string accessToken);
}
