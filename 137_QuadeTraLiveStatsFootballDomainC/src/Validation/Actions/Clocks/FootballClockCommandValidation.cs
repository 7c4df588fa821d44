/*
 * Decides whether a clock command may run under football rules from the current phase, its state
 * and whether the game is interrupted.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Clocks;

public class FootballClockCommandValidation : FootballCommandValidation<ClockCommand>
{
    public FootballClockCommandValidation()
    {
        AddValidation(new FootballClockValidation());
    }
}

internal class FootballClockValidation : ICommandValidation<ClockCommand>
{
    public void Validate(ClockCommand command, Fixture fixture)
    {
        // The pre-kick-off phase has no running clock, so every clock command is refused there whatever
        // the other state.
        if (fixture.CurrentPeriod.Id.Type == Domain.Events.Phases.PhaseType.PreKickOff)
        {
            throw ErrorCodes.Game.UpdateClockFailed.Exception(Resources.Game_CannotUpdateClock);
        }

        var phaseInProgress = fixture.CurrentPeriod.State == PhaseState.InProgress;
        var startClockCommand = command is StartClockCommand;

        // A start command is allowed on an uninterrupted game with its phase in progress.
        if (!fixture.IsGameInterrupted && startClockCommand && phaseInProgress)
        {
            return; // this is ok.
        }

        // Past this point a command passes only if the game is interrupted and the phase is in
        // progress. A non-start command on an uninterrupted game always throws, as does any
        // command in a phase not in progress.
        if (!fixture.IsGameInterrupted || !phaseInProgress)
        {
            throw ErrorCodes.Game.UpdateClockFailed.Exception(Resources.Game_CannotUpdateClock);
        }
    }
}
