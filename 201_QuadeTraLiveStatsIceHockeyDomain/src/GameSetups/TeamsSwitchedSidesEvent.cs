/*
 * Event recording that the teams switched sides, identified by the team now on the left.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class TeamsSwitchedSidesEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public TeamsSwitchedSidesEvent()
        {
        }

        public TeamsSwitchedSidesEvent(TeamId leftTeamId)
        {
            LeftTeamId = leftTeamId;
        }

        /// <summary>
        /// Non-nullable, so the parameterless constructor yields the TeamId default value.
        /// </summary>
        [DataMember(Name = "leftTeamId")] public TeamId LeftTeamId { get; set; }
    }
}
