/*
 * Refuses every insert-injury-time command under Altavan rules, through a single check that always
 * throws CannotAddInjuryTime and reads neither argument.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Clocks;

public class AltavanInsertInjuryTimeCommandValidation : FootballCommandValidation<InsertInjuryTimeCommand>
{
    public AltavanInsertInjuryTimeCommandValidation()
    {
        AddValidation((_,_) => throw ErrorCodes.Game.CannotAddInjuryTime.Exception(Resources.Game_CannotAddInjuryTime));
    }
}
