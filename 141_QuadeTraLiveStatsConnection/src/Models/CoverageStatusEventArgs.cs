/*
 * Carries the fixture, feed and new coverage flag for the publishable and subscribable status
 * events. The fixtureGsId argument fills FixtureId.
 */
using System;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.Connection.Models;

public sealed class CoverageStatusEventArgs : EventArgs
{
    public CoverageStatusEventArgs(string fixtureGsId, FeedType feed, bool isCovered)
    {
        FixtureId = fixtureGsId;
        Feed = feed;
        IsCovered = isCovered;
    }
    
    public string FixtureId { get; init; }

    public FeedType Feed { get; init; }

    public bool IsCovered { get; init; }
}
