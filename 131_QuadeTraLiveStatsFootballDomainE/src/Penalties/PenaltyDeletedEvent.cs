/*
 * Deletion event for a penalty action; the full constructor passes the fixture, event time,
 * deletion time and action id unchanged to the base.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Penalties;

[DataContract]
public class PenaltyDeletedEvent : GameActionDeletedEvent
{
    public PenaltyDeletedEvent()
    {
    }

    public PenaltyDeletedEvent(string fixtureId, DateTime utcEventTime, DateTime deletedTimeUtc, int gameActionId)
        : base(fixtureId, utcEventTime, deletedTimeUtc, gameActionId)
    {
    }
}
