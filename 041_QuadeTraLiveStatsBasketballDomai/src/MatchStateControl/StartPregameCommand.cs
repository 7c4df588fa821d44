/*
 * Represents a request to start the pregame phase. It carries only the command, correlation and
 * fixture ids held by the base type.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl
{
    [DataContract]
    public class StartPregameCommand : FibaCommand
    {
        public StartPregameCommand() : base() { }

        public StartPregameCommand(Guid commandId, Guid correlationId, string fixtureId) 
            : base(commandId, correlationId, fixtureId)
        {
        }
    }
}
