/*
 * Loads the fixture, registers a field goal with the command's clock time, team and made flag, and
 * stores the fixture.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Shots
{
	public class RegisterFieldGoalCommandHandler : CommandHandlerBase<RegisterFieldGoalCommand>
	{
		public RegisterFieldGoalCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(RegisterFieldGoalCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.RegisterFieldGoal(command.ClockTime, command.TeamId, command.WasMade, command.Location.ToDomain());
			Repository.Store(fixture);
		}
	}
}
