/*
 * Loads the fixture by the command's id, moves it into pregame through StartPregame with no other
 * input, and then stores the fixture.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.MatchStateControl;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.MatchStateControl
{
	public class StartPregameCommandHandler : CommandHandlerBase<StartPregameCommand>
	{
		public StartPregameCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(StartPregameCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.StartPregame();
			Repository.Store(fixture);
		}
	}
}
