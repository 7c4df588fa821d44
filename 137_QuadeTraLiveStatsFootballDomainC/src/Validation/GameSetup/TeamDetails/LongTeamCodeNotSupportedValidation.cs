/*
 * Rejects an update-team-details command in which either team sets a long team code, checking team
 * one and then team two.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.TeamDetails
{
    class LongTeamCodeNotSupportedValidation : GameSetupDataValidationBase<UpdateTeamDetailsCommand>
    {
        protected override void ValidateGameSetupCommand(UpdateTeamDetailsCommand command, Fixture fixture)
        {
            EnsureLongTeamCodeIsOmitted(command.TeamOne);
            EnsureLongTeamCodeIsOmitted(command.TeamTwo);
        }

        private static void EnsureLongTeamCodeIsOmitted(QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.TeamDetails teamDetails)
        {
            // Null and empty both count as omitted, while a whitespace-only code is non-empty and
            // is rejected.
            if (!string.IsNullOrEmpty(teamDetails.LongTeamCode))
            {
                throw ErrorCodes.Teams.LongTeamCodeNotSupported.Exception(Resources.LongTeamCodeIsNotSupported);
            }
        }
    }
}
