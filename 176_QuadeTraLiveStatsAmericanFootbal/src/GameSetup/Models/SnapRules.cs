/*
 * Game setup settings for snaps: which SnapFumbleType applies, and whether choosing the snapper
 * and the player on a fumbled snap are offered. Both flags default to false.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class SnapRules
    {
        [DataMember(Name = "fumbleType")]
        public SnapFumbleType FumbleType { get; set; }

        [DataMember(Name = "isSnapperSelectionAvailable")]
        public bool IsSnapperSelectionAvailable { get; set; }

        [DataMember(Name = "isFumbledSnapPlayerAvailable")]
        public bool IsFumbledSnapPlayerAvailable { get; set; }
    }
}
