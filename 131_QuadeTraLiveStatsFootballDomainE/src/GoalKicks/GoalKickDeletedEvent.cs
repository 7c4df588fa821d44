namespace QuadeTra.LiveStats.Football.Domain.Events.GoalKicks
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The goal kick delete event.
    /// </summary>
    [DataContract]
    public class GoalKickDeletedEvent : GameActionDeletedEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GoalKickDeletedEvent"/> class.
        /// </summary>
        public GoalKickDeletedEvent()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="GoalKickDeletedEvent"/> class.
        /// </summary>
        public GoalKickDeletedEvent(
            string fixtureId,
            DateTime utcEventTime,
            DateTime deletedTimeUtc,
            int gameActionId)
            : base(fixtureId, utcEventTime, deletedTimeUtc, gameActionId)
        { }
    }
}
