/*
 * Adds a typed aggregate id to Event; EventDto fixes that type to string.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataContracts.Events
{
    [DataContract]
    public abstract class Event<TAggregateId> : Event
    {
        [DataMember(Name = "aggregateId")]
        public TAggregateId AggregateId { get; set; }
    }
}
