/*
 * Passes both teams' starting five from the command to the fixture's EditStartingFive in a single
 * call, within one load, store and reset-on-failure cycle.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Substitutions;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Substitutions
{
	public class EditStartingFiveCommandHandler : CommandHandlerBase<EditStartingFiveCommand>
	{
		public EditStartingFiveCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, EditStartingFiveCommand command)
		{
			fixture.EditStartingFive(command.Team1StartingFive, command.Team2StartingFive);
		}
	}
}
