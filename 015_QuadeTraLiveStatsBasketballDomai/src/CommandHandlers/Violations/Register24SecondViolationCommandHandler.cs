using QuadeTra.LiveStats.Basketball.Domain.Commands.Violations;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Violations
{
	public class Register24SecondViolationCommandHandler : CommandHandlerBase<Register24SecondViolationCommand>
	{
		public Register24SecondViolationCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(Register24SecondViolationCommand command)
		{
			Fixture fixture = Repository.Get<Fixture>(command.FixtureId);
			// The clock time goes through the translator before reaching the fixture, which
			// receives the translated value.
			fixture.Register24SecondViolationTurnover(
				CommandModelTranslator.Translate(command.ClockTime),
				command.FieldGoalId);
			// Storing after the violation is registered persists the added turnover; without it
			// the change stays only on the loaded fixture.
			Repository.Store(fixture);
		}
	}
}
