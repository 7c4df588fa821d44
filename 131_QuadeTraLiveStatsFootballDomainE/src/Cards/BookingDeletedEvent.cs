/*
 * Marks a booking removed from the action log. It adds no data to GameActionDeletedEvent; only its
 * own type sets it apart from other deletions.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events.Cards
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The booking deleted event.
    /// </summary>
    [DataContract]
    public class BookingDeletedEvent : GameActionDeletedEvent
    {
        public BookingDeletedEvent()
        { }

        /// <summary>
        /// Hands every argument to the base; deletedTimeUtc comes before gameActionId.
        /// </summary>
        public BookingDeletedEvent(
            string fixtureId,
            DateTime utcEventTime,
            DateTime deletedTimeUtc,
            int gameActionId)
            : base(fixtureId, utcEventTime, deletedTimeUtc, gameActionId)
        { }
    }
}
