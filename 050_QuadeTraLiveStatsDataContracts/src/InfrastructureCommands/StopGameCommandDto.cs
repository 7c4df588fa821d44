/*
 * Its only own member is a required fixtureId, since the base class has none.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataContracts.InfrastructureCommands
{
    [DataContract]
    public class StopGameCommandDto : InfrastructureCommandDto
    {
        [DataMember(Name = "fixtureId", IsRequired = true)]
        public string FixtureId { get; set; }
    }
}
