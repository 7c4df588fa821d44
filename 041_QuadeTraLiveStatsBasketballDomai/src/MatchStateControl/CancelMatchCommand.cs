/*
 * Represents a request to cancel a match. It carries only the command id, correlation id and
 * fixture id, which it hands to its base type.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl
{
    [DataContract]
    public class CancelMatchCommand : FibaCommand
    {
        public CancelMatchCommand() : base() { }

        public CancelMatchCommand(Guid commandId, Guid correlationId, string fixtureId)
            : base(commandId, correlationId, fixtureId)
        { }
    }
}
