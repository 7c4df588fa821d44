/*
 * Represents removing one player of one team from an existing participation. It has the same
 * fields, keys and constructor shape as the command that adds a player.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Participation
{
    [DataContract]
    public sealed class UnregisterPlayerFromParticipationCommand : FibaCommand
    {
        [DataMember(IsRequired = true, Name = "participationId")]
        public int ParticipationId { get; set; }

        [DataMember(IsRequired = true, Name = "playerId")]
        public long PlayerId { get; set; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; set; }

        public UnregisterPlayerFromParticipationCommand() { }

        /// <summary>
        /// The ids are assigned as given; no check in this type ensures the player is currently
        /// registered.
        /// </summary>
        public UnregisterPlayerFromParticipationCommand(Guid commandId, Guid correlationId, string fixtureId, int participationId, long playerId, TeamId teamId)
            : base(commandId, correlationId, fixtureId)
        {
            this.ParticipationId = participationId;
            this.PlayerId = playerId;
            this.TeamId = teamId;
        }
    }
}
