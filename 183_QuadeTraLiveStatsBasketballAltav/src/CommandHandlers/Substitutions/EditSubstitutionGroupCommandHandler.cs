/*
 * Rewrites an existing substitution group: its clock time, team, and the players coming in and
 * going out. The group is updated in the fixture, which is then stored.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Substitutions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Substitutions
{
    public class EditSubstitutionGroupCommandHandler
        : CommandHandlerBase<EditSubstitutionGroupCommand>
    {
        public EditSubstitutionGroupCommandHandler(IRepository repo)
            : base(repo) { }

        protected override void Execute(EditSubstitutionGroupCommand command)
        {
            var fixture = Repository.Get<Fixture>(command.FixtureId);
            // Null id arrays become empty sets, so EditSubstitutionGroup never receives null. For
            // example, a command with only outgoing players passes an empty in set.
            var inPlayersIds =
                new ReadOnlySet<int>(command.InPlayersIds ?? new int[0]);
            var outPlayersIds =
                new ReadOnlySet<int>(command.OutPlayersIds ?? new int[0]);

            fixture.EditSubstitutionGroup(
                command.SubstitutionGroupId,
                command.ClockTime,
                command.TeamId,
                inPlayersIds,
                outPlayersIds);
            Repository.Store(fixture);
        }
    }
}
