/*
 * Sets or clears the compensated flag of one foul in one call.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Fouls
{
	public sealed class SetFoulIsCompensatedCommandHandler : CommandHandlerBase<SetFoulIsCompensatedCommand>
	{
		public SetFoulIsCompensatedCommandHandler(
			IAggregateRepository<Fixture, string> repository
			)
			: base(repository)
		{
		}

		protected override void Execute(Fixture fixture, SetFoulIsCompensatedCommand command)
		{
			// The flag passes through as given.
			fixture.SetFoulIsCompensated(command.FoulId, command.IsCompensated);
		}
	}
}
