/*
 * Shared checks for update-team-details commands, leaving the staff country rule to subclasses
 * through ValidateOfficialCountry. For each team it requires a staff list, a name and a short
 * code, and it validates both colours as hex. It then requires a three-character short code and
 * checks each active staff member. It also refuses to deactivate staff who appear in the action
 * log. After both teams are checked, the two primary colours must differ. Team one is checked
 * before team two, and the first failure throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Domain.Translators;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.TeamDetails
{
    abstract class TeamDetailsValidation : GameSetupDataValidationBase<UpdateTeamDetailsCommand>
    {
        protected override void ValidateGameSetupCommand(UpdateTeamDetailsCommand command, Fixture fixture)
        {
            ValidateTeamDetails(command.TeamOne, fixture.TeamOne, fixture.ActionLog);
            ValidateTeamDetails(command.TeamTwo, fixture.TeamTwo, fixture.ActionLog);
            ValidateTeamsColorAreDifferent(command.TeamOne, command.TeamTwo);
        }

        /// <summary>
        /// Called once for each active staff member, right after its names are validated; an
        /// override with an empty body skips the country rule.
        /// </summary>
        protected abstract void ValidateOfficialCountry(Setup.Person person);

        private void ValidateTeamDetails(QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.TeamDetails team, QuadeTra.LiveStats.Football.Domain.Team currentTeam, IEnumerable<GameAction> gameActions)
        {
            Guard.ArgumentNotNull(team.Staff, nameof(team.Staff));
            Guard.ArgumentNotEmpty(team.Name, nameof(team.Name));
            Guard.ArgumentNotEmpty(team.ShortTeamCode, nameof(team.ShortTeamCode));
            ValidateColor(team.PrimaryColor);
            ValidateColor(team.SecondaryColor);

            // Length counts characters, so "ABC" passes while "AB" or "ABCD" throw.
            if (team.ShortTeamCode.Length != 3)
            {
                throw ErrorCodes.Teams.TeamCodesMustHaveExactlyThreeCharacters.Exception(Resources.TeamCodeMustBeThreeCharactersLong);
            }

            ValidateStaff(team.Staff.Select(EventTranslator.Translate));

            // Compares the command's active staff ids with the fixture team's currently active
            // ids, so a staff member left out of the command entirely also counts as deactivated.
            ValidateDeactivatedStaffHaveNoRegisteredActions(currentTeam.Id, team.Staff.Where(s => s.IsActive).Select(s => s.Id), currentTeam.Staff.Where(s => s.IsActive).Select(s => s.Id), gameActions);
        }

        private void ValidateStaff(IEnumerable<Setup.Staff> staff)
        {
            Guard.ArgumentNotNull(staff, nameof(staff));

            var staffTypesPerTeam = new HashSet<StaffType>();

            foreach (var s in staff.Where(s => s.IsActive))
            {
                ValidateNames(s);
                ValidateOfficialCountry(s);

                // At most one active staff member per StaffType: a second member of the same type
                // throws even when the two people differ, while inactive staff are never counted.
                if (!staffTypesPerTeam.Add(s.Type))
                {
                    throw ErrorCodes.Teams.TeamMustNotContainDuplicateStaffMembers.Exception(Resources.DuplicateStaffMembersOfSameTypeAreNotAllowed);
                }
            }
        }

        private static void ValidateColor(string color)
        {
            Guard.ArgumentNotEmpty(color, nameof(color));

            // Accepts "#" followed by exactly six or exactly three hex digits in either case, such
            // as "#1a2B3c" or "#FFF". "#FFFF", a missing "#" or surrounding spaces fail.
            var match = Regex.Match(color, "^#([a-fA-F0-9]{6}|[a-fA-F0-9]{3})$");

            if (!match.Success)
            {
                throw ErrorCodes.Teams.TeamColorsMustHaveHexFormat.Exception(Resources.TeamDetailsValidation_ValidateColor_Specified_color_is_not_valid);
            }
        }

        private static void ValidateTeamsColorAreDifferent(QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.TeamDetails teamOne, QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.TeamDetails teamTwo)
        {
            // Only primary colours are compared, so the two teams may share a secondary colour.
            ValidateColorsAreDifferent(teamOne.PrimaryColor, teamTwo.PrimaryColor);
        }

        private static void ValidateColorsAreDifferent(string color, string otherColor)
        {
            // Plain string equality is used, so "#FFFFFF" against "#ffffff" or "#FFF" is not
            // treated as a clash.
            if (color == otherColor)
            {
                throw ErrorCodes.Teams.TeamColorsMustBeDifferent.Exception(Resources.TeamDetailsValidation_ValidateColorsDiffer_Teams_color_must_be_different);
            }
        }

        private static void ValidateDeactivatedStaffHaveNoRegisteredActions(TeamId teamId, IEnumerable<int> updatedStaff, IEnumerable<int> oldStaff, IEnumerable<GameAction> gameActions)
        {
            // Except yields the distinct ids that were active before but are not active in the
            // update. When there are none, the inner Any is always false and nothing throws.
            IEnumerable<int> deactivatedStaff = oldStaff.Except(updatedStaff);
            bool anyPlayerActionFound = gameActions
                .OfType<IContainsTeamMember>()
                .Any(a => deactivatedStaff.Any(s => a.ContainsTeamMember(teamId, s)));
            if (anyPlayerActionFound)
            {
                throw ErrorCodes.Setup.StaffMemberOrPlayerHasRegisteredActions.Exception(Resources.Fixture_ValidateCanDeactivateTeamStaff_Cannot_deactivate_staff_with_registered_actions);
            }
        }
    }
}
