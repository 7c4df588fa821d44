/*
 * Shared pipeline for commands that edit one game action. It loads the fixture, lets the subclass
 * apply the edit, adjusts the User review flag from the command, and then stores the fixture once
 * for both changes.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers
{
    public abstract class EditGameActionCommandHandlerBase<TCommand> : CommandHandlerBase<TCommand>
        where TCommand : EditGameActionCommand
    {
        public EditGameActionCommandHandlerBase(IRepository repository)
            : base(repository)
        {
        }

        protected override void Execute(TCommand command)
        {
            var fixture = Repository.Get<Fixture>(command.FixtureId);

            ExecuteEditGameAction(fixture, command);

            // A null IsFlaggedForReview leaves the User flag as it is. True adds the flag and
            // false removes it, both after the edit has been applied.
            if (command.IsFlaggedForReview != null)
            {
                if (command.IsFlaggedForReview.GetValueOrDefault())
                {
                    fixture.FlagGameAction(command.GameActionId, GameActionFlag.User);
                }
                else
                {
                    fixture.UnflagGameAction(command.GameActionId, GameActionFlag.User);
                }
            }

            Repository.Store(fixture);
        }

        /// <summary>
        /// Subclasses apply only their edit here. Loading, flag handling and Store stay in Execute.
        /// </summary>
        internal abstract void ExecuteEditGameAction(Fixture fixture, TCommand command);
    }
}
