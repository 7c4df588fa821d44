/*
 * Event recording which team's zone the puck is in.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Puck
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class PuckTeamZoneSetEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public PuckTeamZoneSetEvent() {}

        public PuckTeamZoneSetEvent(TeamId? teamZone)
        {
            TeamZone = teamZone;
        }

        /// <summary>
        /// Nullable, so null records no team zone. The member serializes as teamId even though the
        /// property is named TeamZone.
        /// </summary>
        [DataMember(Name = "teamId")]
        public TeamId? TeamZone { get; set; }
    }
}
