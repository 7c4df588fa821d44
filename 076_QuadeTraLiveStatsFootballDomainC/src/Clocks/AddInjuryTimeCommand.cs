using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Clocks
{
    /// <summary>
    /// Respresents the request to add injury time.
    /// </summary>
    [DataContract]
    public class AddInjuryTimeCommand : InGameCommandBase
    {
        /// <summary>
        /// Required amount of injury time to add.
        /// </summary>
        [DataMember(IsRequired = true, Name = "injuryTime")]
        public TimeSpan InjuryTime { get; set; }
    }
}
