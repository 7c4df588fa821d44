/*
 * Common payload for the action-log notifications: fixture id, correlation id, event time and
 * rebootstrapping flag. The derived args shown take an existing instance and pass it to the copy
 * constructor. Each one is therefore built from a base instance made by FromVolleyballEvent or
 * another constructor.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class BaseEventArgs
{
    public string FixtureId { get; }
    public Guid CorrelationId { get; }
    /// <summary>
    /// Unlike the other fields, the event time stays settable after construction.
    /// </summary>
    public DateTime EventTimeUtc { get; set; }
    public bool IsRebootstrapping { get; }

    /// <summary>
    /// Type of the event that was cleaned up; null for other notifications.
    /// </summary>
    public Type EventType { get; }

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

    public BaseEventArgs(string fixtureId, Guid correlationId, DateTime time, Type eventType, bool isRebootstrapping)
        : this(fixtureId, correlationId, time, isRebootstrapping)
    {
        // Only this overload sets EventType.
        EventType = eventType;
    }

    /// <summary>
    /// Fixture, correlation and time are taken from the event, as FromVolleyballEvent does.
    /// </summary>
    public BaseEventArgs(VolleyballEvent @event, bool isRebootstrapping)
        : this(@event.FixtureId, @event.Metadata.CorrelationId, @event.UtcEventTime, isRebootstrapping)
    {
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
    /// The correlation id comes from the event's Metadata. ChallengeEventHandler uses this method
    /// as the base for ChallengeCountUpdatedEventArgs.
    /// </summary>
    public static BaseEventArgs FromVolleyballEvent(VolleyballEvent @event, bool isRebootstrapping)
    {
        return new BaseEventArgs(@event.FixtureId, @event.Metadata.CorrelationId, @event.UtcEventTime, isRebootstrapping);
    }
}
