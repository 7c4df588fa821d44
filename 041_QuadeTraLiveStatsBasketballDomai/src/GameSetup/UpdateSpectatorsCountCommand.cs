/*
 * Command that carries a spectator count for a fixture. Unlike the other commands shown, it has no
 * data contract attributes. The count is a plain int and is not range-checked, so zero and
 * negative values are stored as given.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup
{
    public class UpdateSpectatorsCountCommand : AltavelCommand
    {
        public int SpectatorsCount { get; set; }

        public UpdateSpectatorsCountCommand()
        {
        }

        public UpdateSpectatorsCountCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            int spectatorsCount)
            : base(commandId, correlationId, fixtureId)
        {
            SpectatorsCount = spectatorsCount;
        }
    }
}
