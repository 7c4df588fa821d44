/*
 * Event data reporting whether a fixture's feed is covered; init accessors let object initializers
 * override the constructor's values.
 */
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.Connection.Models.Arguments;

public sealed class CoverageStatusEventArgs(string fixtureGsId, FeedType feed, bool isCovered) : EventArgs
{
	public string FixtureId { get; init; } = fixtureGsId;
	public FeedType Feed { get; init; } = feed;
	public bool IsCovered { get; init; } = isCovered;
}
