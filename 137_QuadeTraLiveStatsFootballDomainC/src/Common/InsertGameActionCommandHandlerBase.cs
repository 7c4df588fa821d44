/*
 * Shared insert flow for game actions. A subclass inserts the action in DoExecute and returns an
 * int that identifies it, and the sealed Execute uses that int to flag the new action when the
 * command asks for review.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common
{
    public abstract class InsertGameActionCommandHandlerBase<TCommand> : FootballCommandHandlerBase<TCommand>
        where TCommand : InsertGameActionCommandBase
    {
        protected InsertGameActionCommandHandlerBase(IAggregateRepository<Fixture, string> repository, ICommandValidation<TCommand> validation)
            : base(repository, validation)
        {
        }
        protected sealed override void Execute(TCommand command, Fixture fixture)
        {
            var insertedActionIndex = DoExecute(command, fixture);

            // Unlike the edit flow's nullable flag, this is a plain bool, so an insert can flag
            // the new action but never unflags it.
            if (command.IsFlaggedForReview)
            {
                fixture.FlagGameAction(insertedActionIndex, command.TimeStampUtc);
            }
        }
        protected abstract int DoExecute(TCommand command, Fixture fixture);
    }
}
