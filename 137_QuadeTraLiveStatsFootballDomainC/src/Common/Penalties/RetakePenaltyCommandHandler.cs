/*
 * Handles a penalty retake by passing only the command's GameActionId to Fixture.RetakePenalty. No
 * game time or timestamp is given, and RetakePenaltyCommandValidation goes to the base handler.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Penalties;

internal class RetakePenaltyCommandHandler : FootballCommandHandlerBase<RetakePenaltyCommand>
{

	public RetakePenaltyCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new RetakePenaltyCommandValidation())
	{
    }

    protected override void Execute(RetakePenaltyCommand command, Fixture fixture)
    {
        fixture.RetakePenalty(command.GameActionId);
    }
}
