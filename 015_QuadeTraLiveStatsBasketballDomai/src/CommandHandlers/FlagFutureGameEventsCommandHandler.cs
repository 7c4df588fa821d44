using System.Linq;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
    public class FlagFutureGameEventsCommandHandler : CommandHandlerBase<FlagFutureGameEventsCommand>
    {
        public FlagFutureGameEventsCommandHandler(IRepository repository) : base(repository)
        { }

        /// <summary>
        /// Flags only time-editable actions in the current period that occurred after the supplied
        /// game clock.
        /// </summary>
        protected override void Execute(FlagFutureGameEventsCommand command)
        {
            var fixture = Repository.Get<Fixture>(command.FixtureId);

            // The fixture must be stored afterwards, or the flags raised here are lost.
            fixture.FlagGameActions(GameActionFlag.RegisteredAheadGameClock,
                fixture.GetCurrentPeriodGameActions()
                    .Where(item => item is IGameActionTimeEdit && item.OccuredAfter(command.GameClock)));

            Repository.Store(fixture);
        }
    }
}
