using QuadeTra.LiveStats.Football.Domain.Events;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Setup
{
    /// <summary>
    /// Represents the request to update the attack direction of the kick off team.
    /// </summary>
    [DataContract]
    public class UpdateKickOffTeamAttackDirectionCommand : FootballCommandBase
    {
        /// <summary>
        /// Gets or sets the attack direction of the kick off team.
        /// </summary>
        [DataMember(Name = "kickOffTeamAttackDirection")]
        public AttackDirection KickOffTeamAttackDirection { get; set; }
    }
}
