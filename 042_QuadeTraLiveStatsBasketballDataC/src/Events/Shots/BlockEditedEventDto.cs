/*
 * Edit of a block that changes the player id recorded for the game action identified through the
 * base constructor.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots
{
    [DataContract]
    public sealed class BlockEditedEventDto : GameActionEventDto
    {
        [DataMember(Name = "playerId")]
        public long PlayerId { get; set; }

        /// <summary>
        /// Leaves PlayerId at 0 until it is assigned.
        /// </summary>
        public BlockEditedEventDto() { }

        public BlockEditedEventDto(string fixtureId, int gameActionId, long playerId) : 
            base(fixtureId, gameActionId)
        {
            PlayerId = playerId;
        }
    }
}
