/*
 * Deletion event for a shootout action; the full constructor hands fixture, event time, deletion
 * time and action id to the base unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;

[DataContract]
public class PenaltyShootoutDeletedEvent : GameActionDeletedEvent
{
    public PenaltyShootoutDeletedEvent()
    {
    }

    public PenaltyShootoutDeletedEvent(string fixtureId, DateTime utcEventTime, DateTime deletedTimeUtc, int gameActionId)
        : base(fixtureId, utcEventTime, deletedTimeUtc, gameActionId)
    {
    }
}
