/*
 * Edits when a phase ended: a required game time plus the inherited action id and optional review
 * flag.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.State
{
    [DataContract]
    public class EditPhaseEndCommand : EditGameActionCommandBase
    {
        [DataMember(IsRequired = true, Name = "gameTime")]
        public TimeSpan GameTime { get; set; }
    }
}
