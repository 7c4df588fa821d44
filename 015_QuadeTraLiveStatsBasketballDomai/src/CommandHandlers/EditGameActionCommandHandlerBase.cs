/*
 * Shared flow for edit commands: the subclass applies the edit itself, then the optional
 * IsFlaggedForReview value sets or clears the User flag on the same game action.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
	public abstract class EditGameActionCommandHandlerBase<TCommand> : CommandHandlerBase<TCommand> where TCommand : EditGameActionCommand
	{
		protected EditGameActionCommandHandlerBase(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, TCommand command)
		{
			ExecuteEditGameAction(fixture, command);
			// A null value leaves the flag as it is. True flags the action with the User flag
			// type, and false removes that flag.
			if (command.IsFlaggedForReview.HasValue)
			{
				if (command.IsFlaggedForReview.GetValueOrDefault())
				{
					fixture.FlagGameAction(command.GameActionId, GameActionFlagDto.User);
				}
				else
				{
					fixture.UnflagGameAction(command.GameActionId, GameActionFlagDto.User);
				}
			}
		}

		protected abstract void ExecuteEditGameAction(Fixture fixture, TCommand command);
	}
}
