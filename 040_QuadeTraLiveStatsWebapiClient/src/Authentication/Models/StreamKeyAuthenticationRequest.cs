namespace QuadeTra.LiveStats.Webapi.Client.Authentication.Models;

/// <summary>
/// What a stream key token is asked for; compared by value, so a token counts only for the same
/// request.
/// </summary>
public sealed record StreamKeyAuthenticationRequest(int SportId, string League, string StreamKey, bool IsSupport, int? ApplicationId);
