using System;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.Timeouts;

/// <summary>
/// A coach challenge recorded with its team and the period and clock time it happened at.
/// </summary>
public sealed class HeadCoachChallenge : TimestampedEvent
{
    /// <summary>The Basketball Data Standard (BDS) globally unique id of the Team</summary>
    public TeamIdDto TeamId { get; internal set; }

    public HeadCoachChallenge(int id, TeamIdDto teamId, Period period, TimeSpan? time)
        : base(id, period, time)
    {
        TeamId = teamId;
    }
}
