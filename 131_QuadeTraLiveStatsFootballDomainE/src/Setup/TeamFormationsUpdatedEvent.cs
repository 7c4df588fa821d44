using System.Runtime.Serialization;

using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup
{
    /// <summary>Event triggered when the team formations changed.</summary> 
    [DataContract]
    public sealed class TeamFormationsUpdatedEvent : GameSetupUpdatedEvent
    {
        /// <summary>
        /// Gets or sets the team one formation.
        /// </summary>
        /// <value>
        /// The team one formation.
        /// </value>
        [DataMember(Name = "teamOneFormation")]
        public TeamFormation TeamOneFormation { get; set; }

        /// <summary>
        /// Gets or sets the team two formation.
        /// </summary>
        /// <value>
        /// The team two formation.
        /// </value>
        [DataMember(Name = "teamTwoFormation")]
        public TeamFormation TeamTwoFormation { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TeamFormationsUpdatedEvent"/> class.
        /// </summary>
        public TeamFormationsUpdatedEvent()
        {
            //Needed for WCF.
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TeamFormationsUpdatedEvent" /> class.
        /// </summary>
        /// <param name="fixtureId">The fixture identifier.</param>
        /// <param name="utcEventTime">The UTC event time.</param>
        /// <param name="teamOneFormation">The team one formation.</param>
        /// <param name="teamTwoFormation">The team two formation.</param>
        /// <param name="isValidated">Whether the update is a result of validation or not</param>
        public TeamFormationsUpdatedEvent(string fixtureId, System.DateTime utcEventTime, TeamFormation teamOneFormation, TeamFormation teamTwoFormation, bool isValidated) : base(fixtureId, utcEventTime, isValidated)
        {
            // Both formations are stored as given, without copying or null checks, so one team may
            // have no formation while the other has one.
            this.TeamOneFormation = teamOneFormation;
            // The team two formation is stored by reference, so later changes made through the
            // caller's object are visible in this event.
            this.TeamTwoFormation = teamTwoFormation;
        }
    }
}
