/*
 * Records which team has the ball at a given moment. The team id travels with a wall-clock UTC
 * time and an optional game clock time, and the full constructor also fills the inherited
 * FixtureId.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events
{
    [DataContract]
    public sealed class BallPossessionChangedEventDto : EventDto
    {
        [DataMember(Name = "timeActualUtc")]
        public DateTime TimeActualUtc { get; set; }

        /// <summary>
        /// Nullable, so a possession change can be recorded without a game clock reading.
        /// </summary>
        [DataMember(Name = "gameTime")]
        public TimeSpan? GameTime { get; set; }

        [DataMember(Name = "ballPossession")]
        public TeamIdDto BallPossession { get; set; }

        public BallPossessionChangedEventDto()
        { }

        public BallPossessionChangedEventDto(string fixtureId, DateTime timeActualUtc, TimeSpan? gameTime, TeamIdDto ballPossession)
        {
            FixtureId = fixtureId;
            TimeActualUtc = timeActualUtc;
            GameTime = gameTime;
            BallPossession = ballPossession;
        }
    }
}
