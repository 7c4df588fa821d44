/*
 * Applies pregame team setup, covering general team details and the member lists for each team.
 * General team details are updated first, and only when at least one team has them. The member
 * lists are then checked against the ruleset's player-as-coach setting, which decides whether any
 * active player may act as coach. Each member list that is present is checked for coach licenses,
 * given ids and numbers, and then sent to the fixture. Because the team details are applied before
 * the member checks run, a failed check happens after UpdateGeneralTeamsInformation has already
 * been called.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.GameSetup
{
    using TeamMember = Commands.GameSetup.TeamMember;
    using TeamMemberType = Commands.GameSetup.TeamMemberType;

    public class UpdateTeamsCommandHandler : CommandHandlerBase<UpdateTeamsCommand>
    {
        public UpdateTeamsCommandHandler(
            IAggregateRepository<Fixture, string> repository)
            : base(repository)
        {
        }

        protected override void Execute(Fixture fixture, UpdateTeamsCommand command)
        {
            // The team details are skipped only when both teams' details are null. Otherwise
            // LiveStats ids are generated for both teams and then sent to the fixture.
            if (command.Team1Details != null || command.Team2Details != null)
            {
                IdHelper.GenerateTeamLiveStatsId(fixture, command.Team1Details);
                IdHelper.GenerateTeamLiveStatsId(fixture, command.Team2Details);
                fixture.UpdateGeneralTeamsInformation(
                    CommandModelTranslator.Translate(command.Team1Details),
                    CommandModelTranslator.Translate(command.Team2Details));
            }

            // The counts are taken from both member arrays before any member update, and a null
            // array counts as zero.
            bool pregamePlayerAsCoachSelectionEnabled = fixture.GameRuleset.Setup.Configuration.IsPregamePlayerAsCoachSelectionEnabled;
            int team1PlayersMarkedAsActiveCoaches = CountActivePlayersAsCoach(command.Team1Members);
            int team2PlayersMarkedAsActiveCoaches = CountActivePlayersAsCoach(command.Team2Members);
            // When selecting a player as coach is disabled, a single active PlayerAsCoach on
            // either team causes a rejection. Inactive entries of that type are allowed.
            if (!pregamePlayerAsCoachSelectionEnabled)
            {
                if (team1PlayersMarkedAsActiveCoaches > 0 || team2PlayersMarkedAsActiveCoaches > 0)
                {
                    throw ErrorCode.PlayerAsCoachSelectionInPrematchDisabled.Exception(Resources.PlayerAsCoachSelectionInPrematchDisabled);
                }
            }
            else
            {
                // When the setting is enabled, each team may have at most one active player as
                // coach.
                if (team1PlayersMarkedAsActiveCoaches > 1 || team2PlayersMarkedAsActiveCoaches > 1)
                {
                    throw ErrorCode.OnlyOnePlayerAsCoachPermitted.Exception(Resources.OnlyOnePlayerAsCoachPermitted);
                }

                // When a team has an active player as coach, it may not also have an active Coach
                // or AssistantCoach. For example, one active PlayerAsCoach together with one
                // active AssistantCoach on Team1 causes a rejection.
                if ((team1PlayersMarkedAsActiveCoaches > 0 && HasActiveCoachOrAssistant(command.Team1Members))
                    ||
                    (team2PlayersMarkedAsActiveCoaches > 0 && HasActiveCoachOrAssistant(command.Team2Members)))
                {
                    throw ErrorCode.NoOtherCoachCanBeActiveWhenThereIsActivePlayerAsCoach.Exception(Resources.NoOtherCoachCanBeActiveWhenThereIsActivePlayerAsCoach);
                }
            }

            if (command.Team1Members != null)
            {
                // The license check uses only the ruleset flag, and it runs only for a member list
                // that is present.
                VerifyTeamMembersLicense(command.Team1Members, fixture.GameRuleset.Setup.Configuration.IsCoachLicenseRequired);

                // This step depends on the fixture's current players, so it runs before the
                // numbers and ids are generated.
                if (pregamePlayerAsCoachSelectionEnabled)
                {
                    command.Team1Members.AssignProperIdToCoachIfAlreadyPlayer(fixture.Team1.Players);
                }

                // Player numbers are generated first and LiveStats ids after them, and both steps
                // change the command's member array before it is passed to UpdateTeamMembers.
                IdHelper.GenerateTeamMembersPno(command.Team1Members);
                IdHelper.GenerateTeamMembersLiveStatsId(fixture, command.Team1Members);
                fixture.UpdateTeamMembers(
                    TeamIdDto.Team1,
                    command.Team1Members);
            }

            // The steps for Team2 are the same as for Team1 and use Team2's existing players.
            // Team1 is always fully processed first.
            if (command.Team2Members != null)
            {
                VerifyTeamMembersLicense(command.Team2Members, fixture.GameRuleset.Setup.Configuration.IsCoachLicenseRequired);

                if (pregamePlayerAsCoachSelectionEnabled)
                {
                    command.Team2Members.AssignProperIdToCoachIfAlreadyPlayer(fixture.Team2.Players);
                }

                IdHelper.GenerateTeamMembersPno(command.Team2Members);
                IdHelper.GenerateTeamMembersLiveStatsId(fixture, command.Team2Members);
                fixture.UpdateTeamMembers(
                    TeamIdDto.Team2,
                    command.Team2Members);
            }
        }

	    /// <summary>
	    /// Returns how many entries are of type PlayerAsCoach and are active, and returns 0 when
	    /// the array is null.
	    /// </summary>
	    private static int CountActivePlayersAsCoach(TeamMember[] teamMembers)
	    {
		    if (teamMembers == null)
		    {
			    return 0;
		    }

			return teamMembers.Count(x => x.Type == TeamMemberType.PlayerAsCoach && x.IsActive);
		}

		/// <summary>
		/// Returns true when an active Coach or AssistantCoach exists, and false when the array is
		/// null.
		/// </summary>
		private static bool HasActiveCoachOrAssistant(TeamMember[] teamMembers)
		{
			if (teamMembers == null)
			{
				return false;
			}

			// The pattern applies only to Type, and IsActive is combined with it using &&, so
			// inactive coaches do not count.
			return teamMembers.Any(x => x.Type is TeamMemberType.Coach or TeamMemberType.AssistantCoach && x.IsActive);
		}

		/// <summary>
		/// Rejects the list when a license is required and an active Coach or AssistantCoach has a
		/// license that is null, empty or only whitespace. Players and inactive coaches are not
		/// checked.
		/// </summary>
		private void VerifyTeamMembersLicense(TeamMember[] teamMembers, bool isLicenseRequired)
        {
            if (isLicenseRequired)
            {
                if (teamMembers.Any(x => (x.IsActive && x.Type is TeamMemberType.Coach or TeamMemberType.AssistantCoach) && string.IsNullOrWhiteSpace(x.License)))
                {
                    throw ErrorCode.CoachLicenseRequired.Exception(Resources.CoachLicenseRequired);
                }
            }
        }
    }
}
