/*
 * Records which team the possession arrow points to, together with a UTC time and a game time for
 * the change. The event time given to the base is separate from TimeActualUtc. The shorter
 * constructor fills only the event time with DateTime.UtcNow.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class PossessionArrowChangedEvent : Event
    {
        /// <summary>
        /// Unlike PossessionArrow, this and GameTime have public setters and can be changed after
        /// construction.
        /// </summary>
        public DateTime TimeActualUtc { get; set; }
        
        public TimeSpan GameTime { get; set; }

        public TeamId PossessionArrow { get; }

        public PossessionArrowChangedEvent(string fixtureId, DateTime utcEventTime, DateTime timeActualUtc, TimeSpan gameTime, TeamId possessionArrow)
            : base(fixtureId, utcEventTime)
        {
            TimeActualUtc = timeActualUtc;
            GameTime = gameTime;
            PossessionArrow = possessionArrow;
        }

        public PossessionArrowChangedEvent(string fixtureId, DateTime timeActualUtc, TimeSpan gameTime, TeamId possessionArrow)
            : this(fixtureId, DateTime.UtcNow, timeActualUtc, gameTime, possessionArrow)
        {
        }
    }
}
