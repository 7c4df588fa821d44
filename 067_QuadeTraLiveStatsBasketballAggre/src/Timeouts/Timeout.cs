using System;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.Timeouts;

/// <summary>
/// A team timeout with its subtype, positioned by period and clock time.
/// </summary>
public sealed class Timeout : TimestampedEvent
{
    /// <summary>The Basketball Data Standard (BDS) globally unique id of the Team</summary>
    public TeamIdDto TeamId { get; internal set; }

    public ActionSubtypeDto Type { get; internal set; }

    public Timeout(int id, TeamIdDto teamId, Period period, TimeSpan? time, ActionSubtypeDto type)
        : base(id, period, time)
    {
        TeamId = teamId;
        Type = type;
    }
}
