/*
 * Edits an injury time action through the inherited action id and optional review flag, plus a new
 * injury time and game time, both required; unlike InjuryTimeAction it carries no phase or team.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Clocks
{
    /// <summary>
    /// Represents a command to edit injury time
    /// </summary>
    [DataContract]
    public class EditInjuryTimeCommand : EditGameActionCommandBase
    {
        [DataMember(IsRequired = true, Name = "injuryTime")]
        public TimeSpan InjuryTime { get; set; }

        [DataMember(IsRequired = true, Name = "gameTime")]
        public TimeSpan GameTime { get; set; }
    }
}
