namespace QuadeTra.LiveStats.Football.Domain.Events.FreeKicks
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The free kick deleted event.
    /// </summary>
    [DataContract]
    public class FreeKickDeletedEvent : GameActionDeletedEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FreeKickDeletedEvent"/> class.
        /// </summary>
        public FreeKickDeletedEvent()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FreeKickDeletedEvent"/> class.
        /// </summary>
        public FreeKickDeletedEvent(
            string fixtureId,
            DateTime utcEventTime,
            DateTime deletedTimeUtc,
            int gameActionId)
            : base(fixtureId, utcEventTime, deletedTimeUtc, gameActionId)
        { }
    }
}
