using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Clocks
{
    /// <summary>
    /// Represents the request to change potential injury time
    /// </summary>
    [DataContract]
    public class ChangePotentialInjuryTimeCommand : InGameCommandBase
    {
        /// <summary>
        /// The wire name is capitalized, unlike the other members, so payloads must match its exact
        /// casing.
        /// </summary>
        [DataMember(Name = "InjuryTime", IsRequired = true)]
        public TimeSpan InjuryTime { get; set; }
    }
}
