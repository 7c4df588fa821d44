/*
 * Registers injury time as a new action at the end of the log.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Clocks
{
    [DataContract]
    public class InjuryTimeAddedEvent : GameActionRegistrationEvent
    {
        [DataMember(Name = "injuryTime")]
        public TimeSpan InjuryTime { get; set; }

        /// <summary>
        /// Leaves every property at its default, so InjuryTime is TimeSpan.Zero.
        /// </summary>
        public InjuryTimeAddedEvent()
        {
        }

        /// <summary>
        /// Hands the shared fields to GameActionRegistrationEvent and sets only InjuryTime itself.
        /// </summary>
        public InjuryTimeAddedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameTime gameTime, DateTime actualTimeUtc, TimeSpan injuryTime)
            : base(fixtureId, utcEventTime, gameActionId, gameTime, actualTimeUtc)
        {
            InjuryTime = injuryTime;
        }
    }
}
