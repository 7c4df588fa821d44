/*
 * Applies the same in-progress phase check and period-bounds clock check as the Altavan clock
 * command to set-clock commands.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Clocks;

public class AltavanSetClockCommandValidation : FootballCommandValidation<SetClockCommand>
{
    public AltavanSetClockCommandValidation()
    {
        AddValidation(new CurrentPhaseIsInProgressValidation());
        AddValidation(new AltavanClockValidation());
    }
}
