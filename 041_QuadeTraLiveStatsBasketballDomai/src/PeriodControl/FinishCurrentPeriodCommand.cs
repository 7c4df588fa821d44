/*
 * Represents a request to finish the current period. It holds only the command, correlation and
 * fixture ids passed to the base type.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.PeriodControl
{
    [DataContract]
    public class FinishCurrentPeriodCommand : FibaCommand
    {
        public FinishCurrentPeriodCommand() { }

        public FinishCurrentPeriodCommand(Guid commandId, Guid correlationId, string fixtureId)
            : base(commandId, correlationId, fixtureId)
        {           
        }
    }
}
