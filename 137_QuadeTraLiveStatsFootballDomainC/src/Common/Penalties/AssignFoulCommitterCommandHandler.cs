/*
 * Sets which player committed the foul behind a penalty: the command's GameActionId and PlayerId
 * go to Fixture.AssignPenaltyFoulCommitter. AssignPenaltyFoulCommittedByPlayerCommandValidation is
 * given to the base handler, and no timestamp is passed.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Penalties;

internal class AssignFoulCommitterCommandHandler : FootballCommandHandlerBase<AssignPenaltyFoulCommittedByPlayerCommand>
{
	public AssignFoulCommitterCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new AssignPenaltyFoulCommittedByPlayerCommandValidation())
	{
	}

	protected override void Execute(AssignPenaltyFoulCommittedByPlayerCommand command, Fixture fixture)
	{
		fixture.AssignPenaltyFoulCommitter(command.GameActionId, command.PlayerId);
	}
}
