/*
 * Serializable event assigning a player or team to an action, carrying a single PlayerOrTeam value
 * under the serialized key playerOrTeam.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Common
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PlayerOrTeamAssignedEvent : AmericanFootballEvent
    {
        public PlayerOrTeamAssignedEvent()
        {
        }

        /// <summary>
        /// Stores the value as passed, with no checks.
        /// </summary>
        public PlayerOrTeamAssignedEvent(PlayerOrTeam playerOrTeam)
        {
            PlayerOrTeam = playerOrTeam;
        }

        [DataMember(Name = "playerOrTeam")]
        public PlayerOrTeam PlayerOrTeam { get; set; }
    }
}
