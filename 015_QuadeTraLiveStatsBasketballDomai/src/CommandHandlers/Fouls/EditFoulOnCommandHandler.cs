/*
 * Changes which player an existing foul was committed on.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Fouls
{
	public class EditFoulOnCommandHandler : EditGameActionCommandHandlerBase<EditFoulOnCommand>
	{
		public EditFoulOnCommandHandler(IAggregateRepository<Fixture, string> repository)
			: base(repository)
		{
			
		}

		protected override void ExecuteEditGameAction(Fixture fixture, EditFoulOnCommand command)
		{
			// Only the action id and the player id are used.
			fixture.EditFoulOn(command.GameActionId, command.PlayerId);
		}
	}
}
