/*
 * Passes the translated clock time and the command's FieldGoalId to the fixture's
 * RegisterShotClockViolationTurnover, so the violation is recorded as a turnover tied to that
 * field goal id.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Violations;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Violations
{
	public sealed class RegisterShotClockViolationCommandHandler : CommandHandlerBase<RegisterShotClockViolationCommand>
	{
		public RegisterShotClockViolationCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, RegisterShotClockViolationCommand command)
		{
			fixture.RegisterShotClockViolationTurnover(CommandModelTranslator.Translate(command.ClockTime), command.FieldGoalId);
		}
	}
}
