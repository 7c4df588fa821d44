/*
 * Sets the reason recorded for a penalty by passing the command's GameActionId and Reason,
 * untranslated, to Fixture.AssignPenaltyReason. AssignPenaltyReasonCommandValidation is given to
 * the base handler.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Penalties;

internal class AssignPenaltyReasonCommandHandler : FootballCommandHandlerBase<AssignPenaltyReasonCommand>
{
	public AssignPenaltyReasonCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new AssignPenaltyReasonCommandValidation())
	{
	}

	protected override void Execute(AssignPenaltyReasonCommand command, Fixture fixture)
	{
		fixture.AssignPenaltyReason(command.GameActionId, command.Reason);
	}
}
