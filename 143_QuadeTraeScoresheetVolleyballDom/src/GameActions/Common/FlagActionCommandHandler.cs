/*
 * Marks a game action as flagged by the user. The handler loads it through IFlaggableGameAction,
 * returns if no such action exists, then calls UserFlagAction and stores it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Common;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Common
{
    public class FlagActionCommandHandler : VolleyballCommandHandler<FlagActionCommand>
    {
        public FlagActionCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(FlagActionCommand command)
        {
            var flaggableGameAction = Repository.GetOrDefault<IFlaggableGameAction>(command.FixtureId, command.ActionId);

            if (flaggableGameAction == null)
                return;

            flaggableGameAction.UserFlagAction();

            // Store takes IVolleyballAggregateRoot, hence the cast from the interface.
            Repository.Store((IVolleyballAggregateRoot)flaggableGameAction);
        }
    }
}
