/*
 * Records an immutable change of ball possession for a fixture: the team now holding the ball, its
 * game clock value and its real-world UTC moment.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class BallPossessionChangedEvent : Event
    {
        public DateTime TimeActualUtc { get; }
        public TimeSpan GameTime { get; }
        public TeamId BallPossession { get; }

        public BallPossessionChangedEvent(string fixtureId, DateTime utcEventTime, DateTime timeActualUtc, TimeSpan gameTime,
            TeamId ballPossession) : base(fixtureId, utcEventTime)
        {
            TimeActualUtc = timeActualUtc;
            GameTime = gameTime;
            BallPossession = ballPossession;
        }

        /// <summary>
        /// Stamps the base event time with the current UTC clock, while the actual time stays as
        /// supplied.
        /// </summary>
        public BallPossessionChangedEvent(string fixtureId, DateTime timeActualUtc, TimeSpan gameTime,
            TeamId ballPossession) : this(fixtureId, DateTime.UtcNow, timeActualUtc, gameTime, ballPossession)
        {
        }
    }
}
