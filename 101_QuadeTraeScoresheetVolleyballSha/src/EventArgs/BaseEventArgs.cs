using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

/// <summary>
/// Common payload for every action-log notification. Subclasses copy it through the copy
/// constructor, so fixture, correlation, time and replay flag always match the source event.
/// </summary>
public class BaseEventArgs
{
    public string FixtureId { get; }
    public Guid CorrelationId { get; }
    public DateTime EventTimeUtc { get; set; }
    /// <summary>
    /// True while past events are being replayed, so listeners can tell replayed notifications from
    /// live ones.
    /// </summary>
    public bool IsRebootstrapping { get; }

    public BaseEventArgs(
        string fixtureId,
        Guid correlationId,
        DateTime time,
        bool isRebootstrapping)
    {
        FixtureId = fixtureId;
        CorrelationId = correlationId;
        EventTimeUtc = time;
        IsRebootstrapping = isRebootstrapping;
    }

    // copy constructor
    public BaseEventArgs(BaseEventArgs eventArgs)
    {
        FixtureId = eventArgs.FixtureId;
        CorrelationId = eventArgs.CorrelationId;
        EventTimeUtc = eventArgs.EventTimeUtc;
        IsRebootstrapping = eventArgs.IsRebootstrapping;
    }

    /// <summary>
    /// Takes the event time from the event itself, not the current clock, so replayed events keep
    /// their recorded times.
    /// </summary>
    public static BaseEventArgs FromVolleyballEvent(VolleyballEvent @event, bool isRebootstrapping)
    {
        return new BaseEventArgs(@event.FixtureId, @event.Metadata.CorrelationId, @event.UtcEventTime, isRebootstrapping);
    }
}
