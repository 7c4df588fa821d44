/*
 * Links a steal by a player to an existing turnover, identified by its action number, through
 * Fixture.RegisterSteal and stores the fixture.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Turnovers;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Turnovers
{
    public class RegisterStealCommandHandler : CommandHandlerBase<RegisterStealCommand>
    {
        public RegisterStealCommandHandler(IRepository repo)
            : base(repo)
        {
        }

        protected override void Execute(RegisterStealCommand command)
        {
            var match = Repository.Get<Fixture>(command.FixtureId);
            match.RegisterSteal(command.TurnoverActionNo, command.PlayerId);
            Repository.Store(match);
        }
    }
}
