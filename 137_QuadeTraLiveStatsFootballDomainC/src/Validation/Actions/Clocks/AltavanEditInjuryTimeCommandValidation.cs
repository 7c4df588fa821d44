/*
 * Refuses every edit-injury-time command under Altavan rules: the one registered check throws
 * CannotAddInjuryTime whatever the command or fixture holds.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Clocks;

public class AltavanEditInjuryTimeCommandValidation : FootballCommandValidation<EditInjuryTimeCommand>
{
    public AltavanEditInjuryTimeCommandValidation()
    {
        AddValidation((_,_) => throw ErrorCodes.Game.CannotAddInjuryTime.Exception(Resources.Game_CannotAddInjuryTime));
    }
}
