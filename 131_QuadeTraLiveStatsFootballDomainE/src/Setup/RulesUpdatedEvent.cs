using System.Runtime.Serialization;

using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup
{
    /// <summary>Event triggered when game rules are updated.</summary>
    [DataContract]
    public class RulesUpdatedEvent : GameSetupUpdatedEvent
    {
        /// <summary>
        /// Gets or sets the rules.
        /// </summary>
        /// <value>The rules.</value>
        [DataMember(Name = "rules")]
        public Rules Rules { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RulesUpdatedEvent"/> class.
        /// </summary>
        public RulesUpdatedEvent()
        {
            //WCF needs this.
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RulesUpdatedEvent"/> class.
        /// </summary>
        /// <param name="fixtureId">The fixture identifier.</param>
        /// <param name="utcEventTime">The UTC event time.</param>
        /// <param name="rules">The rules.</param>
        /// <param name="isValidated">Whether the update is a result of validation or not</param>
        public RulesUpdatedEvent(string fixtureId, System.DateTime utcEventTime, Rules rules, bool isValidated) : base(fixtureId, utcEventTime, isValidated)
        {
            // The rules reference is stored as given, with no copy or null check, so a null
            // argument leaves Rules null.
            this.Rules = rules;
        }
    }
}
