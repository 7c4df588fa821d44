/*
 * Immutable event recording which team has the ball in a fixture, with the real UTC time and the
 * game clock time of the change.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class BallPossessionChangedEvent : Event
    {
        public DateTime TimeActualUtc { get; }
        public TimeSpan GameTime { get; }
        public TeamId BallPossession { get; }

        public BallPossessionChangedEvent(string fixtureId, DateTime utcEventTime, DateTime timeActualUtc, TimeSpan gameTime, TeamId ballPossession) : base(fixtureId, utcEventTime)
        {
            TimeActualUtc = timeActualUtc;
            GameTime = gameTime;
            BallPossession = ballPossession;
        }

        /// <summary>
        /// Fills the event time from DateTime.UtcNow at construction, so it can differ from
        /// timeActualUtc.
        /// </summary>
        public BallPossessionChangedEvent(string fixtureId, DateTime timeActualUtc, TimeSpan gameTime, TeamId ballPossession)
            : this(fixtureId, DateTime.UtcNow, timeActualUtc, gameTime, ballPossession)
        {
        }
    }
}
