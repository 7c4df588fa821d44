/*
 * Moved-event subtype that adds no fields; its full constructor passes every argument to the base
 * constructor, which replaces a null id array with an empty one.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Movement;

[DataContract]
public class GameActionsMoveFinishedEvent : GameActionsMovedEvent
{
    public GameActionsMoveFinishedEvent()
    {
    }

    public GameActionsMoveFinishedEvent(string fixtureId, DateTime utcEventTime, int[] gameActionIdsToMove, int targetId, RelativeOrder direction)
        : base(fixtureId, utcEventTime, gameActionIdsToMove, targetId, direction)
    {
    }
}
