/*
 * Outcome of an infrastructure command, matched to that command by CommandId and CorrelationId.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataContracts.InfrastructureCommands
{
    /// <summary>
    /// Result of an <see cref="InfrastructureCommandDto" />.
    /// </summary>
    [DataContract]
    public class InfrastructureCommandResultDto : IDto
    {
        /// <summary>
        /// CommandId, CorrelationId and WasSuccessful are required. The message, fixture id and
        /// active-games array are optional and stay null when a payload omits them.
        /// </summary>
        [DataMember(Name = "commandId", IsRequired = true)]
        public Guid CommandId { get; set; }

        [DataMember(Name = "correlationId", IsRequired = true)]
        public Guid CorrelationId { get; set; }

        [DataMember(Name = "wasSuccessful", IsRequired = true)]
        public bool WasSuccessful { get; set; }

        [DataMember(Name = "errorMessage", IsRequired = false)]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "fixtureId", IsRequired = false)]
        public string FixtureId { get; set; }

        /// <summary>
        /// Each entry is a GameDescriptorDto with its own fixture id and optional master flag.
        /// </summary>
        [DataMember(Name = "activeGames", IsRequired = false)]
        public GameDescriptorDto[] ActiveGames { get; set; }
    }
}
