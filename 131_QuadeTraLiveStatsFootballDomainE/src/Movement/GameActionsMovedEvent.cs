/*
 * Event describing a reorder of game actions: the ids to move, the action they are placed relative
 * to, and the relative side given by Direction.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Movement;

[DataContract]
public class GameActionsMovedEvent : Event
{
    /// <summary>
    /// Stays null until UpdateTimeUtc is set, which lets the getter fall back to UtcEventTime.
    /// </summary>
    private DateTime? updateTimeUtc;

    public GameActionsMovedEvent()
    {
    }

    /// <summary>
    /// Assigns FixtureId and UtcEventTime directly rather than through a base constructor.
    /// </summary>
    public GameActionsMovedEvent(string fixtureId, DateTime utcEventTime, int[] gameActionIdsToMove, int targetId, RelativeOrder direction)
    {
        this.FixtureId = fixtureId;
        UtcEventTime = utcEventTime;

        // A null argument becomes an empty array here, but the parameterless constructor leaves
        // GameActionIdsToMove null until it is set or deserialized.
        GameActionIdsToMove = gameActionIdsToMove ?? Array.Empty<int>();

        TargetId = targetId;
        Direction = direction;
    }

    [DataMember(Name = "gameActionIdsToMove")]
    public int[] GameActionIdsToMove { get; set; }

    [DataMember(Name = "targetId")]
    public int TargetId { get; set; }

    [DataMember(Name = "direction")]
    public RelativeOrder Direction { get; set; }

    /// <summary>
    /// Reads UtcEventTime until a value is assigned, so an event created or deserialized without
    /// updateTimeUtc reports its event time.
    /// </summary>
    [DataMember(Name = "updateTimeUtc")]
    public DateTime UpdateTimeUtc { get => updateTimeUtc ?? UtcEventTime; set => updateTimeUtc = value; }
}
