/*
 * Represents a request to finish a match. It carries only the command, correlation and fixture
 * ids, which it passes to its base type.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl
{
    [DataContract]
    public class FinishMatchCommand : FibaCommand
    {
        public FinishMatchCommand() : base() { }

        public FinishMatchCommand(Guid commandId, Guid correlationId, string fixtureId)
            : base(commandId, correlationId, fixtureId)
        {
        }
    }
}
