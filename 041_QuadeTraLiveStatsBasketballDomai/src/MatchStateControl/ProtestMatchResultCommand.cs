/*
 * Represents a protest of a match result. It carries only the base command, correlation and
 * fixture ids.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl
{
    [DataContract]
    public class ProtestMatchResultCommand : FibaCommand
    {
        public ProtestMatchResultCommand() { }

        public ProtestMatchResultCommand(Guid commandId, Guid correlationId, string fixtureId)
            : base(commandId, correlationId, fixtureId)
        {
        }
    }
}
