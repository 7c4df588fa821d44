using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Webapi.Client.Authentication.Models;

/// <summary>
/// An access token with its lifetime in seconds. The wire names are those of an OAuth token
/// response, which both the login server and the stream key endpoint return.
/// </summary>
public sealed record Token(
    [property: JsonProperty("access_token")] string AccessToken,
    [property: JsonProperty("scope")] string Scope,
    [property: JsonProperty("expires_in")] int ExpiresIn,
    [property: JsonProperty("token_type")] string TokenType);
