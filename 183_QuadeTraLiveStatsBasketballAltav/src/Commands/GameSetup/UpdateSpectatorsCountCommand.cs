/*
 * Carries a spectator count for a fixture; the count is stored as given, with no range check, so
 * zero or negative values pass through.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup
{
    public class UpdateSpectatorsCountCommand : AltavelCommand
    {

        public UpdateSpectatorsCountCommand(Guid commandId, Guid correlationId, string fixtureId, int spectatorsCount) : base(commandId, correlationId, fixtureId)
        {
            SpectatorsCount = spectatorsCount;
        }
        public int SpectatorsCount { get;}
    }
}
