/*
 * Records whether a penalty was saved by passing the command's GameActionId and WasSaved flag to
 * Fixture.AssignPenaltySave. AssignPenaltySaveCommandValidation is given to the base handler.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Penalties;

internal class AssignPenaltySaveCommandHandler : FootballCommandHandlerBase<AssignPenaltySaveCommand>
{
	public AssignPenaltySaveCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new AssignPenaltySaveCommandValidation())
	{
	}

	protected override void Execute(AssignPenaltySaveCommand command, Fixture fixture)
	{
		fixture.AssignPenaltySave(command.GameActionId, command.WasSaved);
	}
}
