/*
 * Confirms a penalty as a goal by passing the command's GameActionId and UTC timestamp to
 * Fixture.ConfirmPenaltyGoal. AssignPenalty* handlers pass no timestamp, but this one does.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Penalties;

internal class ConfirmPenaltyGoalCommandHandler : FootballCommandHandlerBase<ConfirmPenaltyGoalCommand>
{
	public ConfirmPenaltyGoalCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new ConfirmPenaltyGoalCommandValidation())
	{
	}

	protected override void Execute(ConfirmPenaltyGoalCommand command, Fixture fixture)
	{
		fixture.ConfirmPenaltyGoal(command.GameActionId, command.TimeStampUtc);
	}
}
