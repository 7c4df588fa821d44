/*
 * Tells the fixture that the turnover identified by TurnoverActionId had no steal. The base class
 * stores the fixture on success and resets the repository if this throws.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Turnovers;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Turnovers
{
	public sealed class AssignNoStealCommandHandler : CommandHandlerBase<AssignNoStealCommand>
	{
		public AssignNoStealCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, AssignNoStealCommand command)
		{
			fixture.AssignNoSteal(command.TurnoverActionId);
		}
	}
}
