/*
 * Command that carries only the command id, correlation id and fixture id, which it passes to its
 * base class.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup
{
    public class ClearFixtureCommand : AltavelCommand
    {
        public ClearFixtureCommand()
        {
        }

        public ClearFixtureCommand(Guid commandId, Guid correlationId, string fixtureId)
            : base(commandId, correlationId, fixtureId)
        {
        }
    }
}
