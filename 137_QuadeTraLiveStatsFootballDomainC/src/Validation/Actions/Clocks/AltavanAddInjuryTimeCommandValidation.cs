/*
 * Refuses every add-injury-time command under Altavan rules: the single registered check throws
 * CannotAddInjuryTime without looking at the command or fixture.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Clocks;

public class AltavanAddInjuryTimeCommandValidation : FootballCommandValidation<AddInjuryTimeCommand>
{
    public AltavanAddInjuryTimeCommandValidation()
    {
        AddValidation((_,_) => throw ErrorCodes.Game.CannotAddInjuryTime.Exception(Resources.Game_CannotAddInjuryTime));
    }
}
