/*
 * Removes the RegisteredAheadGameClock flag from an explicit list of game actions. Each id is
 * looked up in the loaded fixture and the batch goes to UnflagGameActions before the fixture is
 * stored.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Properties;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using System;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers
{
    public class
        ClearAheadGameClockFlagCommandHandler : CommandHandlerBase<ClearAheadGameClockFlagCommand>
    {
        public ClearAheadGameClockFlagCommandHandler(IRepository repository)
            : base(repository)
        {
        }

        protected override void Execute(ClearAheadGameClockFlagCommand command)
        {
            var match = Repository.Get<Fixture>(command.FixtureId);
            // The fixture is already loaded when this check runs. A null id list throws before any
            // flag changes or storing happen.
            if (command.GameActionIds == null)
            {
                throw new InvalidOperationException(Resources.ClearAheadGameClockFlagGameActionIdsNotSpecified);
            }
            // Select is deferred, so each id is resolved through GetGameAction only as
            // UnflagGameActions enumerates the sequence.
            match.UnflagGameActions(
                GameActionFlag.RegisteredAheadGameClock,
                command.GameActionIds.Select(id => match.GetGameAction(id)));

            Repository.Store(match);
        }
    }
}
