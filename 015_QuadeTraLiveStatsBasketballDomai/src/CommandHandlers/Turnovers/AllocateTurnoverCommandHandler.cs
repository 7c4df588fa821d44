/*
 * Assigns a player to an existing turnover by passing the turnover id and player id to the
 * fixture's AllocateTurnover, inside the base class's load and store cycle.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Turnovers;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Turnovers
{
	public class AllocateTurnoverCommandHandler : CommandHandlerBase<AllocateTurnoverCommand>
	{
		public AllocateTurnoverCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, AllocateTurnoverCommand command)
		{
			fixture.AllocateTurnover(command.TurnoverId, command.PlayerId);
		}
	}
}
