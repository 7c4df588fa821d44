/*
 * Shared edit flow for game actions. A subclass applies the edit in DoExecute, and the sealed
 * Execute then applies the command's optional review flag to the same action, so every edit
 * handler built on it handles the flag the same way.
 */
using QuadeTra.LiveStats.Core.Attributes;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common
{
    public abstract class EditGameActionCommandHandler<TCommand> : FootballCommandHandlerBase<TCommand>
        where TCommand : EditGameActionCommandBase
    {
        protected EditGameActionCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<TCommand> validation = null)
            : base(repository, validation)
        {
        }
        [ValidateFixtureStatus(AllowedStatus.InProgress)]
        protected sealed override void Execute(TCommand command, Fixture fixture)
        {
            DoExecute(command, fixture);

            // A null IsFlaggedForReview leaves the flag as it was. True flags the action and false
            // unflags it, and either happens only after DoExecute has applied the edit.
            if (!command.IsFlaggedForReview.HasValue)
            {
                return;
            }

            if (command.IsFlaggedForReview.Value)
            {
                fixture.FlagGameAction(command.GameActionId, command.TimeStampUtc);
            }
            else
            {
                fixture.UnFlagGameAction(command.GameActionId, command.TimeStampUtc);
            }
        }

        protected abstract void DoExecute(TCommand command, Fixture fixture);
    }
}
