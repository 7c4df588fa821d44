/*
 * Loads the fixture and sets the shot type and fast-break flag on an already recorded field goal
 * identified by FieldGoalId, then stores the fixture. Location, result and players are not touched
 * by this command.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Shots
{
	public class AssignFieldGoalShotTypeCommandHandler : CommandHandlerBase<AssignFieldGoalShotTypeCommand>
	{
		public AssignFieldGoalShotTypeCommandHandler(IRepository repo)
			:base(repo)
		{
		}

		protected override void Execute(AssignFieldGoalShotTypeCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.AssignFieldGoalShotType(command.FieldGoalId, command.ShotType, command.IsFastBreak);
			Repository.Store(fixture);
		}
	}
}
