/*
 * Lets a command through only when the fixture is Finished or Completed; any other match state
 * fails with GameIsNotFinished and the not-finished message.
 */
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Validators.State
{
    internal sealed class GameStateFinishedValidation : ICommandValidation<Command>
    {
        public void Validate(Command command, Fixture fixture)
        {
            if (fixture.MatchState == MatchState.Finished || fixture.MatchState == MatchState.Completed)
                return;

            throw ErrorCode.GameIsNotFinished.Exception(Properties.Resources.NotInGameFinishedState);
        }
    }
}
