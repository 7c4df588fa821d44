/*
 * Inserts a substitution at a given position for one or both teams, using one group id. A team
 * with no players named is skipped. A command that names no players at all returns without
 * changing or storing the fixture.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Substitutions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Substitutions
{
    public class InsertSubstitutionCommandHandler
        : CommandHandlerBase<InsertSubstitutionCommand>
    {
        public InsertSubstitutionCommandHandler(IRepository repo)
            : base(repo)
        {
        }

        protected override void Execute(InsertSubstitutionCommand command)
        {
            var fixture = Repository.Get<Fixture>(command.FixtureId);
            // Null arrays become empty sets so the counts below can be taken without null checks.
            var team1InPlayersIds =
                new ReadOnlySet<int>(command.Team1InPlayersIds ?? new int[0]);
            var team1OutPlayersIds =
                new ReadOnlySet<int>(command.Team1OutPlayersIds ?? new int[0]);
            // The in count plus the out count decides whether Team1 gets an insertion. For
            // example, in {7} and out {4} give 2.
            var team1SubstituteCount = team1InPlayersIds.Count + team1OutPlayersIds.Count;
            var team2InPlayersIds =
                new ReadOnlySet<int>(command.Team2InPlayersIds ?? new int[0]);
            var team2OutPlayersIds =
                new ReadOnlySet<int>(command.Team2OutPlayersIds ?? new int[0]);
            var team2SubstituteCount = team2InPlayersIds.Count + team2OutPlayersIds.Count;

            // An empty command is ignored silently rather than rejected.
            // RegisterSubstitutionCommandHandler throws in the same case.
            if (team1SubstituteCount + team2SubstituteCount == 0)
            {
                return;
            }

            // Both team insertions reuse the command id, which ties them to one substitution
            // group.
            var substitutionGroupId = command.Id;

            // Team1 is inserted before Team2. With Team1 at 2 and Team2 at 0, only the Team1 call
            // runs.
            if (team1SubstituteCount > 0)
            {
                fixture.InsertSubstitution(
                    command.Position,
                    command.ClockTime,
                    TeamId.Team1,
                    substitutionGroupId,
                    team1InPlayersIds,
                    team1OutPlayersIds);
            }

            if (team2SubstituteCount > 0)
            {
                fixture.InsertSubstitution(
                    command.Position,
                    command.ClockTime,
                    TeamId.Team2,
                    substitutionGroupId,
                    team2InPlayersIds,
                    team2OutPlayersIds);
            }

            Repository.Store(fixture);
        }
    }
}
