/*
 * Assigns a field goal, identified by its id, to a player through
 * Fixture.AllocateFieldGoalToPlayer and then stores the fixture. Validation of the field goal and
 * the player happens inside the fixture.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Shots
{
    public class AllocateFieldGoalToPlayerCommandHandler
        : CommandHandlerBase<AllocateFieldGoalToPlayerCommand>
    {
        public AllocateFieldGoalToPlayerCommandHandler(IRepository repo)
            : base(repo)
        {
        }

        protected override void Execute(AllocateFieldGoalToPlayerCommand command)
        {
            var match = Repository.Get<Fixture>(command.FixtureId);
            match.AllocateFieldGoalToPlayer(command.FieldGoalId, command.PlayerId);
            Repository.Store(match);
        }
    }
}
