using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
    /// <summary>
    /// Refers to an existing action by GameActionId; Order says which side of it the new one goes.
    /// </summary>
    [DataContract]
    public class GameActionRelativePositionDto
    {
        [DataMember(Name = "gameActionId")]
        public int GameActionId { get; set; }

        [DataMember(Name = "order")]
        public RelativeOrderDto Order { get; set; }
    }
}
