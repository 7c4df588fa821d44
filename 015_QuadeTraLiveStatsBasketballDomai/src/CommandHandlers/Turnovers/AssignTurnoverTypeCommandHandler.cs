/*
 * Sets the type of an existing turnover. The command's turnover type is translated by
 * CommandModelTranslator into the fixture's model and applied to the turnover found by TurnoverId.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Turnovers;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Turnovers
{
	public class AssignTurnoverTypeCommandHandler : CommandHandlerBase<AssignTurnoverTypeCommand>
	{
		public AssignTurnoverTypeCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, AssignTurnoverTypeCommand command)
		{
			fixture.AssignTurnoverType(command.TurnoverId, CommandModelTranslator.Translate(command.TurnoverType));
		}
	}
}
