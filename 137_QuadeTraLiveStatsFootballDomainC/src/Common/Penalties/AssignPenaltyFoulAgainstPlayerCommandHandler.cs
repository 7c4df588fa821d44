/*
 * Sets the player a penalty foul was committed against by passing the command's GameActionId and
 * PlayerId to Fixture.AssignPenaltyFoulAgainstPlayer. The base handler is built with
 * AssignPenaltyFoulAgainstPlayerCommandValidation, and no timestamp is passed.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Penalties;

public class AssignPenaltyFoulAgainstPlayerCommandHandler : FootballCommandHandlerBase<AssignPenaltyFoulAgainstPlayerCommand>
{
	public AssignPenaltyFoulAgainstPlayerCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new AssignPenaltyFoulAgainstPlayerCommandValidation())
	{
	}

	protected override void Execute(AssignPenaltyFoulAgainstPlayerCommand command, Fixture fixture)
	{
		fixture.AssignPenaltyFoulAgainstPlayer(command.GameActionId, command.PlayerId);
	}
}
