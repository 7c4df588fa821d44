using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Turnovers;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Turnovers
{
    /// <summary>
    /// Inserts a turnover at a given position in the action list rather than appending it at the
    /// clock.
    /// </summary>
    public class InsertTurnoverCommandHandler : CommandHandlerBase<InsertTurnoverCommand>
    {
        public InsertTurnoverCommandHandler(IRepository repo)
            : base(repo)
        {
        }

        protected override void Execute(InsertTurnoverCommand command)
        {
            var fixture = Repository.Get<Fixture>(command.FixtureId);
            // Position determines where the turnover goes in the sequence; the other arguments
            // describe the turnover itself.
            fixture.InsertTurnover(
                command.Position,
                command.ClockTime,
                command.TeamId,
                command.PlayerId,
                command.Location,
                command.TurnoverType,
                command.StealPlayerId);
            Repository.Store(fixture);
        }
    }
}
