/*
 * Records a 24-second violation command on a fixture as a shot-clock violation turnover,
 * converting the command's clock time to the domain form and passing its field goal id through
 * unchanged.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Violations;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Violations
{
	public class Register24SecondViolationCommandHandler : CommandHandlerBase<Register24SecondViolationCommand>
	{
		/// <summary>
		/// The repository goes straight to the base class, and this handler keeps no state of its
		/// own.
		/// </summary>
		public Register24SecondViolationCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, Register24SecondViolationCommand command)
		{
			fixture.RegisterShotClockViolationTurnover(
				CommandModelTranslator.Translate(command.ClockTime),
				command.FieldGoalId);
		}
	}
}
