/*
 * Passes only while the fixture's match state is InGame; every other state is reported as
 * NotInGameState through the Throw extension, called here in static form.
 */
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Validators.State
{
    internal sealed class GameStateInGameValidation : ICommandValidation<Command>
    {
        public void Validate(Command command, Fixture fixture)
        {
            if (fixture.MatchState != MatchState.InGame)
            {
                Extensions.EnumExtensions.Throw(ErrorCode.NotInGameState, Properties.Resources.NotInGameState);
            }
        }
    }
}
