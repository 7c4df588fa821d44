/*
 * Same shape as StartGameCommandDto: a required fixture id added to the base identifiers.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataContracts.InfrastructureCommands
{
    [DataContract]
    public class StartGameInTestModeCommandDto : InfrastructureCommandDto
    {
        [DataMember(Name = "fixtureId", IsRequired = true)]
        public string FixtureId { get; set; }
    }
}
