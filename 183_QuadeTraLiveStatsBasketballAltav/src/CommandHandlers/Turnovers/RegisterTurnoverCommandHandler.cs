/*
 * Records a turnover for a team at a clock time and court location, then stores the fixture. No
 * player is passed at this point.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Turnovers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Turnovers
{
    public class RegisterTurnoverCommandHandler : CommandHandlerBase<RegisterTurnoverCommand>
    {
        public RegisterTurnoverCommandHandler(IRepository repo)
            : base(repo)
        {
        }

        protected override void Execute(RegisterTurnoverCommand command)
        {
            var fixture = Repository.Get<Fixture>(command.FixtureId);
            fixture.RegisterTurnover(
                command.ClockTime,
                command.TeamId,
                command.Location.ToDomain());
            Repository.Store(fixture);
        }
    }
}
