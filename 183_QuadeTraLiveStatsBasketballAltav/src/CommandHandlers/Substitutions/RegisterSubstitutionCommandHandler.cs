/*
 * Registers a live substitution for one or both teams under one group id taken from the command.
 * Empty input is rejected before the fixture is loaded, and each supplied team is then registered
 * in turn, Team1 first. The fixture is stored once, after both teams.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Properties;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Substitutions
{
    public class RegisterSubstitutionCommandHandler
        : CommandHandlerBase<RegisterSubstitutionCommand>
    {
        public RegisterSubstitutionCommandHandler(IRepository repo)
            : base(repo)
        {
        }

        protected override void Execute(RegisterSubstitutionCommand command)
        {
            // A team counts as supplied only if IsTeamSubstitutionSupplied finds a non-empty in or
            // out array.
            var team1SubstitutionPresent = IsTeamSubstitutionSupplied(command.Team1);
            var team2SubstitutionPresent = IsTeamSubstitutionSupplied(command.Team2);

            // When neither team is supplied, the code throws an error coded SubstitutionIsEmpty,
            // so no repository access takes place.
            if (team1SubstitutionPresent == false && team2SubstitutionPresent == false)
            {
                throw ErrorCode.SubstitutionIsEmpty
                                .Exception(Resources.SubstitutionIsEmpty);
            }

            var fixture = Repository.Get<Fixture>(command.FixtureId);

            // Both RegisterSubstitution calls share this id, which makes the two teams one
            // substitution group.
            var substitutionGroupId = command.Id;
            if (team1SubstitutionPresent)
            {
                // One array may still be null for a supplied team. For example, players going in
                // with no player going out gives an empty out set here.
                var team1InPlayersIds =
                    new ReadOnlySet<int>(command.Team1.InPlayersIds ?? new int[0]);
                var team1OutPlayersIds =
                    new ReadOnlySet<int>(command.Team1.OutPlayersIds ?? new int[0]);

                fixture.RegisterSubstitution(
                    command.ClockTime,
                    TeamId.Team1,
                    substitutionGroupId,
                    team1InPlayersIds,
                    team1OutPlayersIds);
            }

            if (team2SubstitutionPresent)
            {
                var team2InPlayersIds =
                    new ReadOnlySet<int>(command.Team2.InPlayersIds ?? new int[0]);
                var team2OutPlayersIds =
                    new ReadOnlySet<int>(command.Team2.OutPlayersIds ?? new int[0]);

                fixture.RegisterSubstitution(
                    command.ClockTime,
                    TeamId.Team2,
                    substitutionGroupId,
                    team2InPlayersIds,
                    team2OutPlayersIds);
            }

            Repository.Store(fixture);
        }

        /// <summary>
        /// Returns true for a non-null team with at least one non-empty id array. A null object,
        /// two null arrays, or two empty arrays all give false.
        /// </summary>
        private static bool IsTeamSubstitutionSupplied(TeamSubstitution teamSubstitution)
        {
            return teamSubstitution != null &&
                   ((teamSubstitution.InPlayersIds != null &&
                     teamSubstitution.InPlayersIds.Length != 0) ||
                    (teamSubstitution.OutPlayersIds != null &&
                     teamSubstitution.OutPlayersIds.Length != 0));
        }
    }
}
