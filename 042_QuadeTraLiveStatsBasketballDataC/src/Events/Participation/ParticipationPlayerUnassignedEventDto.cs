/*
 * Mirror of the assignment event that removes one player id from a team; both members are required
 * and use the same wire names.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Participation
{
    [DataContract]
    public sealed class ParticipationPlayerUnassignedEventDto : GameActionEventDto
    {
        [DataMember(Name = "playerId")]
        public required long PlayerId { get; set; }

        [DataMember(Name = "teamId")]
        public required TeamIdDto TeamId { get; set; }
    }
}
