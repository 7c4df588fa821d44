/*
 * Shared header names for the fixture, source and sport identifiers used with Ably.
 */
namespace QuadeTra.LiveStats.RemoteData.Ably;

public static class Constants
{
    public const string AblyFixtureIdHeaderName = "FixtureId";
    public const string AblySourceIdHeaderName = "SourceId";
    public const string AblySportIdHeaderName = "SportId";
}
