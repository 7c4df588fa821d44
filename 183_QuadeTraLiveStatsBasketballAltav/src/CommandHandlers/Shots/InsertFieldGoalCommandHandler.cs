/*
 * Inserts a field goal at a given position in the fixture's action list instead of appending it,
 * then stores the fixture. The command's Succeeded flag selects one of two fixture methods, and
 * each method is given only the fields that fit its outcome.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Shots
{
	public class InsertFieldGoalCommandHandler : CommandHandlerBase<InsertFieldGoalCommand>
	{
		public InsertFieldGoalCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(InsertFieldGoalCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			// A made shot takes the assist and fast-break values, while any block or rebound
			// values in the command are ignored.
			if (command.Succeeded)
			{
				fixture.InsertFieldGoalMade(
					position: command.Position,
					clockTime: command.ClockTime,
					teamId: command.TeamId,
					playerId: command.PlayerId,
					location: command.Location,
					shotType: command.ShotType,
					isFastBreak: command.IsFastBreak,
					assistPlayerId: command.AssistPlayerId
				);
			}
			else
			{
				// A missed shot takes the block and rebound values, while the assist and
				// fast-break values are dropped.
				fixture.InsertFieldGoalMissed(
					position: command.Position,
					clockTime: command.ClockTime,
					teamId: command.TeamId,
					playerId: command.PlayerId,
					location: command.Location,
					shotType: command.ShotType,
					blockPlayerId: command.BlockPlayerId,
					reboundTime: command.ReboundTime,
					reboundTeamId: command.ReboundTeamId,
					reboundPlayerId: command.ReboundPlayerId
				);
			}

			Repository.Store(fixture);
		}
	}
}
