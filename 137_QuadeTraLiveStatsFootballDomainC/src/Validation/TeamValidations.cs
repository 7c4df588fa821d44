/*
 * Static guard helpers for team-related command fields: each checks one rule, throws a coded
 * exception when the rule is broken and returns silently when it holds.
 */
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.Setup;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation
{
    public static class TeamValidations
    {
        public static void TeamMustBeSpecified(TeamId teamId)
        {
            // Uses the default team-required message; call the other overload to report a message
            // specific to the field.
            TeamMustBeSpecified(teamId, Resources.Fixture_Team_must_be_specified);
        }

        /// <summary>
        /// Only TeamId.None is rejected here; whether the team exists is checked elsewhere.
        /// </summary>
        public static void TeamMustBeSpecified(TeamId teamId, string errorMessage)
        {
            if (teamId == TeamId.None)
            {
                throw ErrorCodes.Game.InvalidTeam.Exception(errorMessage);
            }
        }

        public static void PlayerIsActive(Fixture fixture, TeamId teamId, int playerId)
        {
            // Looks up the team and the player in the fixture before the check; the message names
            // the player by playing number, name, surname and id.
            Player player = fixture.GetTeam(teamId).GetPlayer(playerId);

            if (!player.IsActive)
            {
                throw ErrorCodes.Teams.PlayerIsNotActive.Exception(string.Format(Resources.PlayerIsNotActive, player.PlayingNumber, player.Name, player.Surname, player.Id));
            }
        }

        public static void TeamMemberIsActive(Fixture fixture, TeamId teamId, int? teamMemberId)
        {
            // The team is resolved before the id is checked, so a GetTeam failure surfaces ahead
            // of the missing-member error.
            Team team = fixture.GetTeam(teamId);

            if (teamMemberId == null)
            {
                throw ErrorCodes.Game.InvalidTeam.Exception(Resources.Fixture_EditBooking_Team_member_must_be_specified);
            }

            // A non-null id is handed to the team's own check, which decides what an inactive or
            // unknown member means.
            team.ValidateTeamMemberIsActive(teamMemberId.Value);
        }
    }
}
