/*
 * Adds a required fixtureId to the base identifiers and is one of the base class's KnownType
 * subclasses.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataContracts.InfrastructureCommands
{
    [DataContract]
    public class TakeMasterCommandDto : InfrastructureCommandDto
    {
        [DataMember(Name = "fixtureId", IsRequired = true)]
        public string FixtureId { get; set; }
    }
}
