/*
 * Clears the on-hold state of one game action by calling the fixture's SetActionOnHold with false.
 * It is the counterpart of the handler that puts actions on hold.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
	public sealed class ResumeActionOnHoldCommandHandler : CommandHandlerBase<ResumeActionOnHoldCommand>
	{
		public ResumeActionOnHoldCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, ResumeActionOnHoldCommand command)
		{
			fixture.SetActionOnHold(command.GameActionId, false);
		}
	}
}
