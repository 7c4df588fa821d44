/*
 * Accepts an Altavan clock command only while the current phase is in progress and its game time
 * lies within that period.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Clocks;

public class AltavanClockCommandValidation : FootballCommandValidation<ClockCommand>
{
    public AltavanClockCommandValidation()
    {
        AddValidation(new CurrentPhaseIsInProgressValidation());
        AddValidation(new AltavanClockValidation());
    }
}

internal class AltavanClockValidation : ICommandValidation<ClockCommand>
{
    public void Validate(ClockCommand command, Fixture fixture)
    {
        // Both period bounds are inclusive. With a period from 45:00 to 90:00, 45:00 and 90:00
        // pass while 95:00 and 44:00 throw.
        if (command.GameTime > fixture.CurrentPeriod.EndTime ||
            command.GameTime < fixture.CurrentPeriod.StartTime ||
            command.GameTime < TimeSpan.Zero)
        {
            throw ErrorCodes.Game.UpdateClockFailed.Exception(Resources.Game_CannotUpdateClock);
        }
    }
}
