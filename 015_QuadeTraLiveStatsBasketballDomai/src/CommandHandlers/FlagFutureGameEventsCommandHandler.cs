/*
 * Flags game actions in the current period whose time can be edited and that occurred after the
 * command's game clock. The flag used is RegisteredAheadGameClock. The repository goes to the base
 * class, which calls Execute with the fixture.
 */
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
    public class FlagFutureGameEventsCommandHandler : CommandHandlerBase<FlagFutureGameEventsCommand>
    {
        public FlagFutureGameEventsCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
        { }

        /// <summary>
        /// The Where filter is lazy and only runs when FlagGameActions enumerates it. If nothing
        /// matches, FlagGameActions receives an empty sequence.
        /// </summary>
        protected override void Execute(Fixture fixture, FlagFutureGameEventsCommand command)
        {
            // The base stores the fixture afterwards, or the flags raised here would be lost.
            fixture.FlagGameActions(GameActionFlagDto.RegisteredAheadGameClock,
                fixture.GetCurrentPeriodGameActions()
                    .Where(item => item is IGameActionTimeEdit && item.OccuredAfter(command.GameClock)));
        }
    }
}
