namespace QuadeTra.LiveStats.Football.Domain.Events.Corners
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The corner deleted.
    /// </summary>
    [DataContract]
    public class CornerDeletedEvent : GameActionDeletedEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CornerDeletedEvent"/> class.
        /// </summary>
        public CornerDeletedEvent()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CornerDeletedEvent"/> class.
        /// </summary>
        public CornerDeletedEvent(
            string fixtureId,
            DateTime utcEventTime,
            DateTime deletedTimeUtc,
            int gameActionId)
            : base(fixtureId, utcEventTime, deletedTimeUtc, gameActionId)
        { }
    }
}
