/*
 * Sets, or clears with null, the recovering team of an onside kickoff; TeamId is nullable here,
 * unlike the TeamId on events such as LateralAddedEvent.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Kickoff
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class KickoffOnsideRecoverTeamIdSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "teamId")]
        public TeamId? TeamId { get; set; }

        public KickoffOnsideRecoverTeamIdSetEvent()
        {
        }

        public KickoffOnsideRecoverTeamIdSetEvent(TeamId? teamId)
        {
            TeamId = teamId;
        }
    }
}
