/*
 * Represents a request to cancel a match delay. It holds no data of its own beyond the command,
 * correlation and fixture ids passed to the base type.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl
{
    [DataContract]
    public class CancelMatchDelayCommand : FibaCommand
    {
        public CancelMatchDelayCommand() : base() { }

        public CancelMatchDelayCommand(Guid commandId, Guid correlationId, string fixtureId)
            : base(commandId, correlationId, fixtureId)
        { }
    }
}
