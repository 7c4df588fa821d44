/*
 * Wraps one infrastructure command; its concrete type must be one of the base class's KnownType
 * entries.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataContracts.InfrastructureCommands
{
    [DataContract]
    public class InfrastructureCommandEnvelopeDto : IDto
    {
        [DataMember(Name = "command")]
        public InfrastructureCommandDto Command { get; set; }
    }
}
