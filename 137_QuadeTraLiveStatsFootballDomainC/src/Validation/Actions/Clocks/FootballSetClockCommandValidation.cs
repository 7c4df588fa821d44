/*
 * Accepts a football set-clock command only while the current phase is in progress and the new
 * game time is not before the period start.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Clocks;

public class FootballSetClockCommandValidation : FootballCommandValidation<SetClockCommand>
{
    public FootballSetClockCommandValidation()
    {
        AddValidation(new CurrentPhaseIsInProgressValidation());
        AddValidation(new FootballSetClockValidation());
    }
}

internal class FootballSetClockValidation : ICommandValidation<SetClockCommand>
{
    public void Validate(SetClockCommand command, Fixture fixture)
    {
        // Only lower bounds apply, unlike the Altavan check. With a period starting at 45:00,
        // 50:00 or a time past the period end passes, while 40:00 throws.
        if (command.GameTime < fixture.CurrentPeriod.StartTime || command.GameTime < TimeSpan.Zero)
        {
            throw ErrorCodes.Game.UpdateClockFailed.Exception(Resources.Game_CannotUpdateClock);
        }
    }
}
