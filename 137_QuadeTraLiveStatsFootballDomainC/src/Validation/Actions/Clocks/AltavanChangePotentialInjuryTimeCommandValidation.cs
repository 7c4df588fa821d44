/*
 * Refuses every change-potential-injury-time command under Altavan rules: its one check ignores
 * both arguments and throws the CannotAddInjuryTime error unconditionally.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Clocks;

public class AltavanChangePotentialInjuryTimeCommandValidation : FootballCommandValidation<ChangePotentialInjuryTimeCommand>
{
    public AltavanChangePotentialInjuryTimeCommandValidation()
    {
        AddValidation((_,_) => throw ErrorCodes.Game.CannotAddInjuryTime.Exception(Resources.Game_CannotAddInjuryTime));
    }
}
