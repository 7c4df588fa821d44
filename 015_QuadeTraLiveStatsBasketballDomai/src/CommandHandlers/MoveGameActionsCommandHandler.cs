/*
 * Passes the listed game action ids and the target action id to the fixture's MoveGameActions,
 * inside the base class's load, validate and store cycle.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
	public sealed class MoveGameActionsCommandHandler : CommandHandlerBase<MoveGameActionsCommand>
	{
		public MoveGameActionsCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, MoveGameActionsCommand command)
		{
			fixture.MoveGameActions(command.GameActionIds, command.TargetActionId);
		}
	}
}
