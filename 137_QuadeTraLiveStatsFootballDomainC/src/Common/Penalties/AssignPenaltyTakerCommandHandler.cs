/*
 * Sets the player who takes a penalty by passing the command's GameActionId and PlayerId to
 * Fixture.AssignPenaltyTaker. AssignPenaltyTakerCommandValidation is handed to the base handler.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Penalties;

internal class AssignPenaltyTakerCommandHandler : FootballCommandHandlerBase<AssignPenaltyTakerCommand>
{
	public AssignPenaltyTakerCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new AssignPenaltyTakerCommandValidation())
	{
	}

	protected override void Execute(AssignPenaltyTakerCommand command, Fixture fixture)
	{
		fixture.AssignPenaltyTaker(command.GameActionId, command.PlayerId);
	}
}
