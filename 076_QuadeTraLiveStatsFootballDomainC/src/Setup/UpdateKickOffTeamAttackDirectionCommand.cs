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
        /// Has no DataMember attribute, so the DataContract serializer does not carry this value.
        /// </summary>
        public AttackDirection KickOffTeamAttackDirection { get; set; }
    }
}
