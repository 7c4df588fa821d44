/*
 * Registers a throw-in for a team as a new action at the end of the log.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.ThrowIn
{
    [DataContract]
    public class ThrowInAddedEvent : GameActionRegistrationEvent
    {
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        public ThrowInAddedEvent()
        {
        }

        /// <summary>
        /// The base gets the fixture, the times and the action id; only TeamId is set here.
        /// </summary>
        public ThrowInAddedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameTime gameTime, DateTime actualTimeUtc, TeamId teamId)
            : base(fixtureId, utcEventTime, gameActionId, gameTime, actualTimeUtc)
        {
            TeamId = teamId;
        }
    }
}
