/*
 * Names the team member given a card already logged; the id is never null here.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Cards
{
    [DataContract]
    public class CardAllocatedToTeamMemberEvent : GameActionWorkflowStepEvent
    {
        [DataMember(Name = "teamMemberId")]
        public int TeamMemberId { get; set; }
    }
}
