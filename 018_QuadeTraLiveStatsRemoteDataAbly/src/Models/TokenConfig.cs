namespace QuadeTra.LiveStats.RemoteData.Ably.Models;

/// <summary>
/// The fixture a token keeper fetches tokens for; a null sport id falls back to the configured one.
/// </summary>
public sealed class TokenConfig
{
    public string FixtureId { get; init; }
    public string SportId { get; init; }
}
