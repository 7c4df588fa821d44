/*
 * Resets a face-off for a retake. The constructor sets the get-only PuckDropped to false and
 * WinnerTeamId to null, under the same serialized names as the full face-off events.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.FaceOffs
{
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class FaceOffRetakenEvent : IceHockeyEvent
    {
        public FaceOffRetakenEvent()
        {
            PuckDropped = false;
            WinnerTeamId = null;
        }

        [DataMember(Name = "puckDropped")]
        public bool PuckDropped { get; }

        [DataMember(Name = "winnerTeamId")]
        public TeamId? WinnerTeamId { get; }
    }
}
