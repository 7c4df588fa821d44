/*
 * Event recording which team the possession arrow now points to, with both the wall-clock and
 * game-clock time of the change.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class PossessionArrowChangedEvent : Event
    {
        public PossessionArrowChangedEvent(string fixtureId, DateTime utcEventTime, DateTime timeActualUtc, TimeSpan gameTime, TeamId possessionArrow)
            : base(fixtureId, utcEventTime)
        {
            TimeActualUtc = timeActualUtc;
            GameTime = gameTime;
            PossessionArrow = possessionArrow;
        }

        /// <summary>
        /// TimeActualUtc comes from the caller and is separate from the event time. The shorter
        /// constructor sets only the event time to DateTime.UtcNow. Both timing properties have
        /// public setters.
        /// </summary>
        public DateTime TimeActualUtc { get; set; }
        public TimeSpan GameTime { get; set; }

        public PossessionArrowChangedEvent(string fixtureId, DateTime timeActualUtc, TimeSpan gameTime, TeamId possessionArrow)
            : this(fixtureId, DateTime.UtcNow, timeActualUtc, gameTime, possessionArrow)
        {
        }

        public TeamId PossessionArrow { get; }
    }
}
