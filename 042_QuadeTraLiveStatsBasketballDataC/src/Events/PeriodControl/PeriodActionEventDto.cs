/*
 * Base for period-control events that adds a required but nullable action id, so callers must
 * assign it, even if only to null.
 */
using QuadeTra.LiveStats.DataContracts.Events;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl
{
    [DataContract]
    public abstract class PeriodActionEventDto : EventDto
    {
        [DataMember(Name = "actionId")]
        public required int? ActionId { get; set; }
    }
}
