/*
 * Represents adding one player to one team within an existing participation, identified by its id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Participation
{
    [DataContract]
    public sealed class RegisterPlayerToParticipationCommand : FibaCommand
    {
        /// <summary>
        /// All three values are required keys, and none of them is range-checked here, so 0 or
        /// negative ids pass through.
        /// </summary>
        [DataMember(IsRequired = true, Name = "participationId")]
        public int ParticipationId { get; set; }

        [DataMember(IsRequired = true, Name = "playerId")]
        public long PlayerId { get; set; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; set; }

        public RegisterPlayerToParticipationCommand() { }

        public RegisterPlayerToParticipationCommand(Guid commandId, Guid correlationId, string fixtureId, int participationId, long playerId, TeamId teamId)
            : base(commandId, correlationId, fixtureId)
        {
            this.ParticipationId = participationId;
            this.PlayerId = playerId;
            this.TeamId = teamId;
        }
    }
}
