/*
 * Requires a live fixture whose current period is in progress; it is typed on the base Command and
 * reads only the fixture. The game-state test runs first, so a fixture that is not live reports
 * FixtureInvalidState rather than PeriodNotStarted.
 */
using System;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
    internal sealed class CurrentPhaseIsInProgressValidation : ICommandValidation<Command>
    {
        public void Validate(Command command, Fixture fixture)
        {
            if (fixture.State != GameState.Live)
            {
                throw ErrorCodes.Game.FixtureInvalidState.Exception();
            }

            if (fixture.CurrentPeriod.State != PhaseState.InProgress)
            {
                throw ErrorCodes.Game.PeriodNotStarted.Exception();
            }
        }
    }
}
