/*
 * Deletion of a period setup, shaped like the other deletion events: a required period plus a
 * required non-nullable GameActionId, with no ActionId.
 */
using QuadeTra.LiveStats.DataContracts.Events;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl
{
    [DataContract]
    public sealed class PeriodSetupDeletedEventDto : EventDto
    {
        [DataMember(Name = "period")]
        public required PeriodInfoDto Period { get; set; }
        
        [DataMember(Name = "gameActionId")]
        public required int GameActionId { get; set; }
    }
}
