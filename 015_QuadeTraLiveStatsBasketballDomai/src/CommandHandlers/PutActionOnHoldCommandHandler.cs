/*
 * Sets the on-hold state of one game action to true through the fixture. The resume handler calls
 * the same method with false.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
	public sealed class PutActionOnHoldCommandHandler : CommandHandlerBase<PutActionOnHoldCommand>
	{
		public PutActionOnHoldCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, PutActionOnHoldCommand command)
		{
			fixture.SetActionOnHold(command.GameActionId, true);
		}
	}
}
