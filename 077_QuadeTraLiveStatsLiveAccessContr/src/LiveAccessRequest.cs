/*
 * Record naming the feed, fixture, source, sport, version and stream type.
 */
namespace QuadeTra.LiveStats.LiveAccess.Contracts.V1;

public sealed record LiveAccessRequest(LiveAccessFeedType FeedType, string FixtureId, string SourceId, string SportId, string Version, LiveAccessStreamType StreamType);
