using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events
{
    /// <summary>
    /// Where an inserted action goes: before or after the named action.
    /// </summary>
    [DataContract]
    public class GameActionRelativePosition
    {
        [DataMember(Name = "gameActionId")]
        public int GameActionId { get; set; }

        [DataMember(Name = "order")]
        public RelativeOrder Order { get; set; }

        public GameActionRelativePosition()
        {
        }

        public GameActionRelativePosition(int gameActionId, RelativeOrder order)
        {
            GameActionId = gameActionId;
            Order = order;
        }
    }
}
