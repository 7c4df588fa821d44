/*
 * Base for match-state events that adds an action id. The id is required but nullable, so it must
 * be set, even if only to null.
 */
using QuadeTra.LiveStats.DataContracts.Events;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl
{
    [DataContract]
    public abstract class MatchActionEventDto : EventDto
    {
        [DataMember(Name = "actionId")]
        public required int? ActionId { get; set; }
    }
}
