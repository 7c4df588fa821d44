/*
 * Assigns one player id to a team within a game action; both the player id and the team id are
 * required.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Participation
{
    [DataContract]
    public sealed class ParticipationPlayerAssignedEventDto : GameActionEventDto
    {
        [DataMember(Name = "playerId")]
        public required long PlayerId { get; set; }

        [DataMember(Name = "teamId")]
        public required TeamIdDto TeamId { get; set; }
    }
}
