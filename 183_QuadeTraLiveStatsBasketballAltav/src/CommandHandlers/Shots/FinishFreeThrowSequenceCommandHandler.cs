/*
 * Loads the fixture, closes the free-throw sequence that belongs to the given foul through
 * FinishFreeThrowSequence, and stores the fixture. The foul id is the only detail the command
 * supplies.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Shots
{
	public class FinishFreeThrowSequenceCommandHandler : CommandHandlerBase<FinishFreeThrowSequenceCommand>
	{
		public FinishFreeThrowSequenceCommandHandler(IRepository repository)
			: base(repository)
		{

		}

		protected override void Execute(FinishFreeThrowSequenceCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.FinishFreeThrowSequence(command.FoulId);
			Repository.Store(fixture);
		}
	}
}
