/*
 * Registers a block, linking the blocking player to a field goal by FieldGoalId.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots
{
    [DataContract]
    public sealed class BlockRegisteredEventDto : GameActionEventDto
    {
        [DataMember(Name = "fieldGoalId")]
        public int FieldGoalId { get; set; }

        [DataMember(Name = "playerId")]
        public long PlayerId { get; set; }

        public BlockRegisteredEventDto() { }

        /// <summary>
        /// gameActionId and fieldGoalId are both int and adjacent, so swapping them still compiles.
        /// gameActionId goes to the base, and fieldGoalId is stored here.
        /// </summary>
        public BlockRegisteredEventDto(string fixtureId, int gameActionId, int fieldGoalId, long playerId) :
            base(fixtureId, gameActionId)
        {
            FieldGoalId = fieldGoalId;
            PlayerId = playerId;
        }
    }
}
