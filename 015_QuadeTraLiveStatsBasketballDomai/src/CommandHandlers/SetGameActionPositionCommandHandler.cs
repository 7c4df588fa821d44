/*
 * Updates the field location of the game action identified by the command's ActionNo. The
 * command's location model is first translated by CommandModelTranslator into the form the fixture
 * takes.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
	public class SetGameActionPositionCommandHandler : CommandHandlerBase<SetGameActionPositionCommand>
	{
		public SetGameActionPositionCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, SetGameActionPositionCommand command)
		{
			fixture.SetGameActionFieldLocation(command.ActionNo, CommandModelTranslator.Translate(command.Location));
		}
	}
}
