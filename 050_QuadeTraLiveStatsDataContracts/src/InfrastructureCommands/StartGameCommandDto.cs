/*
 * Infrastructure command naming one fixture; fixtureId is required, so payloads without it fail to
 * deserialize.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataContracts.InfrastructureCommands
{
    [DataContract]
    public class StartGameCommandDto : InfrastructureCommandDto
    {
        [DataMember(Name = "fixtureId", IsRequired = true)]
        public string FixtureId { get; set; }
    }
}
