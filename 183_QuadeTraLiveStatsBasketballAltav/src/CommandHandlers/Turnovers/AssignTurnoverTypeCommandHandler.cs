/*
 * Sets the type of an existing turnover through Fixture.AssignTurnoverType and stores the fixture.
 * Nothing is stored if the call throws.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Turnovers;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Turnovers
{
    public class AssignTurnoverTypeCommandHandler : CommandHandlerBase<AssignTurnoverTypeCommand>
    {
        public AssignTurnoverTypeCommandHandler(IRepository repo)
            : base(repo) { }

        protected override void Execute(AssignTurnoverTypeCommand command)
        {
            var match = Repository.Get<Fixture>(command.FixtureId);
            match.AssignTurnoverType(command.TurnoverId, command.TurnoverType);
            Repository.Store(match);
        }
    }
}
