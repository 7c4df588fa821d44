/*
 * Registers a steal by PlayerId against a turnover. This handler addresses the turnover by
 * TurnoverActionNo, while AssignNoSteal uses TurnoverActionId.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Turnovers;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Turnovers
{
	public class RegisterStealCommandHandler : CommandHandlerBase<RegisterStealCommand>
	{
		public RegisterStealCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, RegisterStealCommand command)
		{
			fixture.RegisterSteal(command.TurnoverActionNo, command.PlayerId);
		}
	}
}
