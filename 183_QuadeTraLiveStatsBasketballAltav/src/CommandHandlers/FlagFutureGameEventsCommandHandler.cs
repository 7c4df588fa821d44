/*
 * Marks game actions as RegisteredAheadGameClock when they lie past a given game clock. Only
 * actions from the current period are considered, and only those whose type supports time edits.
 * The fixture is then stored.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers
{
    public class FlagFutureGameEventsCommandHandler
        : CommandHandlerBase<FlagFutureGameEventsCommand>
    {
        public FlagFutureGameEventsCommandHandler(IRepository repository)
            : base(repository) { }

        protected override void Execute(FlagFutureGameEventsCommand command)
        {
            var match   = Repository.Get<Fixture>(command.FixtureId);
            var actions = match.GetCurrentPeriodGameActions();

            match.FlagGameActions(
                GameActionFlag.RegisteredAheadGameClock,
                actions.Where(item => item is IGameActionTimeEdit && item.OccuredAfter(command.GameClock)));
            Repository.Store(match);
        }
    }
}
