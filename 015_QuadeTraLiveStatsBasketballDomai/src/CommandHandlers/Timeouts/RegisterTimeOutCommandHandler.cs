/*
 * Registers a timeout from the command's clock time, subtype and team, each translated through
 * CommandModelTranslator. Unlike the insert and edit handlers, it passes no blood-rule or
 * call-review values.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Timeouts;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Timeouts
{
	public class RegisterTimeOutCommandHandler : CommandHandlerBase<RegisterTimeOutCommand>
	{
		public RegisterTimeOutCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, RegisterTimeOutCommand command)
		{
			fixture.RegisterTimeOut(CommandModelTranslator.Translate(command.ClockTime), CommandModelTranslator.Translate(command.Subtype), CommandModelTranslator.Translate(command.Team));
		}
	}
}
