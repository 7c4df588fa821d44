/*
 * Names a reference game action and an order relative to it; being a struct, it is copied on
 * assignment and defaults to action id 0.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events
{
    [DataContract]
    public struct GameActionRelativePositionDto
    {
        [DataMember(Name = "gameActionId")]
        public int GameActionId { get; set; }

        [DataMember(Name = "order")]
        public RelativeOrderDto Order { get; set; }

        public GameActionRelativePositionDto(int gameActionId, RelativeOrderDto order)
        {
            GameActionId = gameActionId;
            Order = order;
        }
    }
}
