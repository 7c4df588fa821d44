/*
 * Updates both teams' details in a single event, keeping team one and team two under the separate
 * wire names "teamOneDetails" and "teamTwoDetails".
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class TeamDetailsUpdatedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "teamOneDetails")]
        public TeamDetails TeamOneDetails { get; set; }

        [DataMember(Name = "teamTwoDetails")]
        public TeamDetails TeamTwoDetails { get; set; }

        /// <summary>
        /// Both sides get a fresh TeamDetails so neither property starts null.
        /// </summary>
        public TeamDetailsUpdatedEvent()
        {
            TeamOneDetails = new TeamDetails();
            TeamTwoDetails = new TeamDetails();
        }

        /// <summary>
        /// Argument order decides which value becomes team one; swapping the arguments swaps the
        /// teams in the payload.
        /// </summary>
        public TeamDetailsUpdatedEvent(TeamDetails teamOneDetails, TeamDetails teamTwoDetails)
        {
            TeamOneDetails = teamOneDetails;
            TeamTwoDetails = teamTwoDetails;
        }
    }
}
