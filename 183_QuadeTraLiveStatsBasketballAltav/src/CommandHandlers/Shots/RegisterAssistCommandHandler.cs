/*
 * Loads the fixture, credits the given player with an assist on the field goal named by
 * FieldGoalId through RegisterAssist, and stores the fixture. No team id is passed with the
 * assist.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Shots
{
	public class RegisterAssistCommandHandler : CommandHandlerBase<RegisterAssistCommand>
	{
		public RegisterAssistCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(RegisterAssistCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.RegisterAssist(command.FieldGoalId, command.PlayerId);
			Repository.Store(fixture);
		}
	}
}
