/*
 * Assigns a turnover, identified by its id, to a player through Fixture.AllocateTurnover and
 * stores the fixture. Nothing is stored if the call throws.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Turnovers;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Turnovers
{
    public class AllocateTurnoverCommandHandler : CommandHandlerBase<AllocateTurnoverCommand>
    {
        public AllocateTurnoverCommandHandler(IRepository repo)
            : base(repo)
        {
        }

        protected override void Execute(AllocateTurnoverCommand command)
        {
            var match = Repository.Get<Fixture>(command.FixtureId);
            match.AllocateTurnover(command.TurnoverId, command.PlayerId);
            Repository.Store(match);
        }
    }
}
