/*
 * Sets the fouled player on a foul that is looked up by its action number.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Fouls
{
	public class RegisterFoulOnCommandHandler : CommandHandlerBase<RegisterFoulOnCommand>
	{
		public RegisterFoulOnCommandHandler(IAggregateRepository<Fixture, string> repository)
			: base(repository)
		{
			
		}

		protected override void Execute(Fixture fixture, RegisterFoulOnCommand command)
		{
			// The foul is identified by FoulActionNo, not by a foul id.
			fixture.RegisterFoulOn(command.FoulActionNo, command.PlayerId);
		}
	}
}
