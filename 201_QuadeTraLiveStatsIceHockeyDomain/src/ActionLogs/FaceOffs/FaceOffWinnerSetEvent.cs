/*
 * Sets the winning team of a face-off. Unlike the retaken event, the team here is non-nullable, so
 * this event always names a team and cannot clear the winner.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.FaceOffs
{
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class FaceOffWinnerSetEvent : IceHockeyEvent
    {
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [ExcludeFromCodeCoverage]
        public FaceOffWinnerSetEvent()
        {
        }

        public FaceOffWinnerSetEvent(TeamId teamId)
        {
            TeamId = teamId;
        }
    }
}
