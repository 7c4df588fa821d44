/*
 * Event carrying updated details for both teams in a single event.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class TeamDetailsUpdatedEvent : IceHockeyEvent
    {
        public TeamDetailsUpdatedEvent()
        {
        }

        /// <summary>
        /// Parameter order decides which team is which; swapping the arguments swaps the teams in
        /// the recorded event. Both references are stored as given.
        /// </summary>
        public TeamDetailsUpdatedEvent(TeamDetails teamOneDetails, TeamDetails teamTwoDetails)
        {
            TeamOneDetails = teamOneDetails;
            TeamTwoDetails = teamTwoDetails;
        }

        [DataMember(Name = "teamOneDetails")] public TeamDetails TeamOneDetails { get; set; }
        [DataMember(Name = "teamTwoDetails")] public TeamDetails TeamTwoDetails { get; set; }
    }
}
