/*
 * Represents a request to set up the next period. It carries only the base command, correlation
 * and fixture ids.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.PeriodControl;

[DataContract]
public class SetupNextPeriodCommand : FibaCommand
{
    public SetupNextPeriodCommand() { }
        
    public SetupNextPeriodCommand(Guid commandId, Guid correlationId, string fixtureId)
        : base(commandId, correlationId, fixtureId)
    {
    }
}
