/*
 * Carries only the command id, correlation id and fixture id handled by the base command, with no
 * payload of its own.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup
{
    public class ClearFixtureCommand: AltavelCommand
    {

        public ClearFixtureCommand(Guid commandId, Guid correlationId, string fixtureId) : base(commandId, correlationId, fixtureId)
        {
        }
    }
}
