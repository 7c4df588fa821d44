/*
 * Loads the fixture, sets whether the free throw named by FreeThrowId succeeded through
 * SetFreeThrowResult, and stores it. An assist player id is passed along with the result.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Shots
{
	public class SetFreeThrowResultCommandHandler : CommandHandlerBase<SetFreeThrowResultCommand>
	{
		public SetFreeThrowResultCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(SetFreeThrowResultCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.SetFreeThrowResult(command.FreeThrowId, command.Succeeded, command.AssistPlayerId);
			Repository.Store(fixture);
		}
	}
}
