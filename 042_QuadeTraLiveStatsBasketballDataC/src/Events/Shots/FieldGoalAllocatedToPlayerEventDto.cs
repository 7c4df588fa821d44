/*
 * Allocates a field goal, identified by the game action id passed to the base constructor, to a
 * player id. The parameterless constructor leaves PlayerId at 0.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots
{
    [DataContract]
    public sealed class FieldGoalAllocatedToPlayerEventDto : GameActionEventDto
    {
        [DataMember(Name = "playerId")]
        public long PlayerId { get; set; }

        public FieldGoalAllocatedToPlayerEventDto() { }

        public FieldGoalAllocatedToPlayerEventDto(
            string fixtureId,
            int gameActionId,
            long playerId) :
            base(fixtureId, gameActionId)
        {
            PlayerId = playerId;
        }
    }
}
