/*
 * Represents a request to force the current period to end. It carries no fields beyond the base
 * command, correlation and fixture ids.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.PeriodControl
{
    [DataContract]
    public class ForceEndCurrentPeriodCommand : FibaCommand
    {
        public ForceEndCurrentPeriodCommand() { }
        
        public ForceEndCurrentPeriodCommand(Guid commandId, Guid correlationId, string fixtureId)
            : base(commandId, correlationId, fixtureId)
        {
        }
    }
}
