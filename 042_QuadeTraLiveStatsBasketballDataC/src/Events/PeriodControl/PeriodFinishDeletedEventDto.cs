/*
 * Deletion of a period finish. It derives from EventDto directly and so uses its own required,
 * non-nullable GameActionId instead of the nullable ActionId.
 */
using QuadeTra.LiveStats.DataContracts.Events;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl
{
    [DataContract]
    public sealed class PeriodFinishDeletedEventDto : EventDto
    {
        [DataMember(Name = "period")]
        public required PeriodInfoDto Period { get; set; }
        
        [DataMember(Name = "gameActionId")]
        public required int GameActionId { get; set; }
    }
}
