/*
 * Loads the fixture, inserts a set of free throws at the command's Position for the given foul,
 * and stores it. Shooter, fast-break flag, rebound and assist details travel with the set.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Shots
{
	public class InsertFreeThrowsCommandHandler : CommandHandlerBase<InsertFreeThrowsCommand>
	{
		public InsertFreeThrowsCommandHandler(IRepository repo)
			:base(repo)
		{
			
		}

		protected override void Execute(InsertFreeThrowsCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			// CorrelationId is passed here, whereas the edit handler passes a SetId; the two
			// handlers tie the set to its throws by different values.
			fixture.InsertFreeThrows(
				position: command.Position,
				foulId: command.FoulId,
				clockTime: command.ClockTime,
				teamId: command.TeamId,
				playerId: command.PlayerId,
				freeThrows: command.FreeThrows,
				isFastBreak: command.IsFastBreak,
				reboundTeamId: command.ReboundTeamId,
				reboundPlayerId: command.ReboundPlayerId,
				reboundTime: command.ReboundTime,
				assistPlayerId: command.AssistPlayerId,
				correlationId: command.CorrelationId
			);

			Repository.Store(fixture);
		}
	}
}
