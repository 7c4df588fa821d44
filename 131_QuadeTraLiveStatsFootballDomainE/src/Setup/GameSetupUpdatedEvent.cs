using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup
{
    /// <summary>
    /// A part of the game setup changed; IsValidated tells whether the setup was validated.
    /// </summary>
    [DataContract]
    public abstract class GameSetupUpdatedEvent : Event
    {
        [DataMember(Name = "isValidated")]
        public bool IsValidated { get; set; }

        protected GameSetupUpdatedEvent()
        {
        }

        protected GameSetupUpdatedEvent(string fixtureId, DateTime utcEventTime, bool isValidated)
            : base(fixtureId, utcEventTime)
        {
            IsValidated = isValidated;
        }
    }
}
