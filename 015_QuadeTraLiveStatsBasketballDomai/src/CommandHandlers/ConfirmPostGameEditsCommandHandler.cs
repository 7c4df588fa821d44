/*
 * Passes the command's flagged-actions count to the fixture to confirm post-game edits, inside the
 * base class's load, validate, store and reset-on-failure cycle.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
	public class ConfirmPostGameEditsCommandHandler : CommandHandlerBase<ConfirmPostGameEditsCommand>
	{
		public ConfirmPostGameEditsCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, ConfirmPostGameEditsCommand command)
		{
			fixture.ConfirmPostGameEdits(command.FlaggedActionsCount);
		}
	}
}
