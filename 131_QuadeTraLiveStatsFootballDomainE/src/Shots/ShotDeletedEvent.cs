/*
 * Marks a shot removed from the action log. It adds no data to GameActionDeletedEvent; only its
 * type sets it apart.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events.Shots
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The shot deleted event.
    /// </summary>
    [DataContract]
    public class ShotDeletedEvent : GameActionDeletedEvent
    {
        public ShotDeletedEvent()
        { }

        /// <summary>
        /// Hands every argument to the base; deletedTimeUtc comes before gameActionId.
        /// </summary>
        public ShotDeletedEvent(
            string fixtureId,
            DateTime utcEventTime,
            DateTime deletedTimeUtc,
            int gameActionId)
            : base(fixtureId, utcEventTime, deletedTimeUtc, gameActionId)
        { }
    }
}
