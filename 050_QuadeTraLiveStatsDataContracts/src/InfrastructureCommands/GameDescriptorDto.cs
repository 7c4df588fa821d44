/*
 * Describes one game by its fixture id, with an optional master flag.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataContracts.InfrastructureCommands
{
    [DataContract]
    public class GameDescriptorDto : IDto
    {
        [DataMember(Name = "fixtureId")]
        public string FixtureId { get; set; }
        /// <summary>
        /// The flag is nullable and not required, so a payload without isMaster leaves it null
        /// rather than false.
        /// </summary>
        [DataMember(Name = "isMaster", IsRequired = false)]
        public bool? IsMaster { get; set; }

        public GameDescriptorDto(string fixtureId)
        {
            FixtureId = fixtureId;
        }
    }
}
