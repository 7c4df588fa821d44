using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.State
{
    /// <summary>
    /// Request to abandon the current phase which will abandon the current game.
    /// </summary>
    [DataContract]
    public class AbandonGameCommand : InGameCommandBase
    {
        /// <summary>
        /// Optional free text; when it is absent it stays null.
        /// </summary>
        [DataMember(IsRequired = false, Name = "reason")]
        public string? Reason { get; set; }

        // Hack alert. Required member, so proper event is deserialized.
        [DataMember(IsRequired = true, Name = "type")]
        public GameAbandonType Type { get; set; }
    }
}
