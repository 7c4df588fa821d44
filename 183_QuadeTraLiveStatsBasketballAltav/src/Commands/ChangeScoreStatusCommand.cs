/*
 * Holds only a clock reading and, unlike most commands here, carries no DataContract or DataMember
 * attributes.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands
{
    public class ChangeScoreStatusCommand : AltavelCommand
    {
        public ClockTime ClockTime { get; }
        
        public ChangeScoreStatusCommand(Guid commandId, Guid correlationId, string fixtureId, ClockTime clockTime)
            : base(commandId, correlationId, fixtureId)
        {
            ClockTime = clockTime;
        }
    }
}
