/*
 * Marks the foul with the given id as a compensation foul through a single fixture call.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Fouls
{
	public sealed class RegisterCompensationFoulCommandHandler : CommandHandlerBase<RegisterCompensationFoulCommand>
	{
		public RegisterCompensationFoulCommandHandler(
            IAggregateRepository<Fixture, string> repository
            )
			: base(repository)
		{
			
		}

		protected override void Execute(Fixture fixture, RegisterCompensationFoulCommand command)
		{
			// Only the foul id is sent, so any other details come from the fixture's own state.
			fixture.RegisterCompensationFoul(command.FoulId);
		}
	}
}
