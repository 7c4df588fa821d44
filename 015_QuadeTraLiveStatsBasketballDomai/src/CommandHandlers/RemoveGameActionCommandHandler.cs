/*
 * Deletes one game action from the loaded fixture by its id. If the deletion throws, the base
 * class resets the repository and nothing is stored.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
	public sealed class RemoveGameActionCommandHandler : CommandHandlerBase<RemoveGameActionCommand>
	{
		public RemoveGameActionCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, RemoveGameActionCommand command)
		{
			fixture.DeleteAction(command.GameActionId);
		}
	}
}
