/*
 * Clears the RegisteredAheadGameClock flag from every event in one substitution group. The group
 * is found by its id and filtered down to events that still carry the flag. The fixture is then
 * stored.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers
{
    public class
        ClearAheadGameClockFlagForSubstitutionGroupCommandHandler
        : CommandHandlerBase<ClearAheadGameClockFlagForSubstitutionGroupCommand>
    {
        public ClearAheadGameClockFlagForSubstitutionGroupCommandHandler(IRepository repository)
            : base(repository) { }

        protected override void Execute(
            ClearAheadGameClockFlagForSubstitutionGroupCommand command)
        {
            var match           = Repository.Get<Fixture>(command.FixtureId);
            // The filter is lazy and keeps only events whose Flags contain
            // RegisteredAheadGameClock. A group with no flagged events passes an empty sequence to
            // UnflagGameActions.
            var substitutionIds = match
                                 .GetSubstitutionGroupGameEvents(command.SubstitutionGroupId).Where
                                      (item => item.Flags
                                                   .Contains(GameActionFlag.RegisteredAheadGameClock));
            match.UnflagGameActions(GameActionFlag.RegisteredAheadGameClock, substitutionIds);
            Repository.Store(match);
        }
    }
}
