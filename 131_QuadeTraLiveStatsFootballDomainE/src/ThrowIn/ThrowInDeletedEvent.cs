/*
 * Marks a throw-in as deleted; it adds no data of its own and passes the fixture, event time,
 * deletion time and action id to the deleted-event base.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events.ThrowIn
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The throw-in deleted event.
    /// </summary>
    [DataContract]
    public class ThrowInDeletedEvent : GameActionDeletedEvent
    {
        public ThrowInDeletedEvent()
        { }

        public ThrowInDeletedEvent(
            string fixtureId,
            DateTime utcEventTime,
            DateTime deletedTimeUtc,
            int gameActionId)
            : base(fixtureId, utcEventTime, deletedTimeUtc, gameActionId)
        { }
    }
}
