namespace QuadeTra.LiveStats.RemoteData.Ably.Models;

/// <summary>
/// What a token is asked for: one fixture's feed from one source.
/// </summary>
public sealed record TokenRequest(string FeedType, string FixtureId, string Source, string SportId, string SportApiVersion);
