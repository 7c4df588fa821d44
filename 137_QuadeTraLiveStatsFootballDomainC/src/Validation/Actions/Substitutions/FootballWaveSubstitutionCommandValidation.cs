/*
 * Refuses every wave substitution command. The only registered check throws unconditionally with
 * the UpdateStartingLineUpForOtherSportNotAllowed validation error.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Substitutions;

public class FootballWaveSubstitutionCommandValidation : FootballCommandValidation<WaveSubstitutionCommand>
{
    public FootballWaveSubstitutionCommandValidation()
    {
        AddValidation(ValidateStartingLineUp);
    }

    /// <summary>
    /// Reads neither the command nor the fixture; reaching this method always fails.
    /// </summary>
    private static void ValidateStartingLineUp(WaveSubstitutionCommand command, Fixture fixture)
    {
        throw ErrorCodes.Substitutions.UpdateStartingLineUpForOtherSportNotAllowed.Exception(Resources.Fixture_ValidateCannotUpdateStartingLineUp, ExceptionType.Validation);
    }
}
