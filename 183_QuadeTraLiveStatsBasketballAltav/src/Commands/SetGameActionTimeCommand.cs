/*
 * Gives one action, named by "actionNo", a new time as a bare TimeSpan. Unlike the ClockTime-based
 * commands, it carries no wall-clock instant.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands
{
    [DataContract]
    public class SetGameActionTimeCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "actionNo")]
        public int ActionNo { get; }
        
        [DataMember(IsRequired = true, Name = "time")]
        public TimeSpan Time { get; }

        public SetGameActionTimeCommand(Guid commandId, Guid correlationId, string fixtureId, int actionNo, TimeSpan time) 
            : base(commandId, correlationId, fixtureId)
        {
            ActionNo = actionNo;
            Time = time;
        }
    }
}
