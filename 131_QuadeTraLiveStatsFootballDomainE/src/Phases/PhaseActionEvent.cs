using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
    /// <summary>The current game phase action.</summary> 
    [DataContract]
    public class PhaseActionEvent : InGameEvent
    {
        /// <summary>Gets or sets the action identifier.</summary>
        /// <value>The action identifier.</value>
        [DataMember(Name = "actionId")]
        public int ActionId { get; set; }

        /// <summary>Initializes a new instance of the <see cref="PhaseActionEvent"/> class.</summary>
        public PhaseActionEvent()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="PhaseActionEvent"/> class.</summary>
        /// <param name="fixtureId">The fixture identifier.</param>
        /// <param name="actionId">The action identifier.</param>
        /// <param name="utcEventTime">The UTC event time.</param>
        /// <param name="actualTimeUtc">The actual time UTC.</param>
        /// <param name="gameTime">The game time.</param>
        public PhaseActionEvent(string fixtureId, int actionId, DateTime utcEventTime, DateTime actualTimeUtc, GameTime gameTime) : base(fixtureId, utcEventTime, actualTimeUtc, gameTime)
        {
            // Only the action id is set here; the fixture, event time, actual time and game time
            // are all handed to the base constructor, which keeps them.
            this.ActionId = actionId;
        }
    }
}
