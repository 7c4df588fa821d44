/*
 * Loads the fixture itself, because it derives from CommandHandlerBase rather than the edit base
 * class. It replaces a free-throw set identified by its foul, along with rebound, assist and SetId
 * details, then stores the fixture.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Shots
{
	public class EditFreeThrowsCommandHandler : CommandHandlerBase<EditFreeThrowsCommand>
	{
		public EditFreeThrowsCommandHandler(IRepository repo)
			: base(repo)
		{
		}

		protected override void Execute(EditFreeThrowsCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			// The command's FreeThrows become updatedFreeThrows, and FoulId picks which set of
			// free throws is rewritten.
			fixture.EditFreeThrows(
				foulId: command.FoulId,
				clockTime: command.ClockTime,
				teamId: command.TeamId,
				playerId: command.PlayerId,
				updatedFreeThrows: command.FreeThrows,
				isFastBreak: command.IsFastBreak,
				reboundTeamId: command.ReboundTeamId,
				reboundPlayerId: command.ReboundPlayerId,
				reboundTime: command.ReboundTime,
				assistPlayerId: command.AssistPlayerId,
				setId: command.SetId
			);

			Repository.Store(fixture);
		}
	}
}
