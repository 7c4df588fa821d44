/*
 * Sets where a penalty ended up. The command's Section is passed as is, while
 * LocationWithinSection is first converted by CommandTranslator.Translate. Both go with the
 * GameActionId to Fixture.AssignPenaltyOutcomeLocation, after
 * AssignPenaltyOutcomeLocationCommandValidation is given to the base handler.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Penalties;

internal class AssignPenaltyOutcomeLocationCommandHandler : FootballCommandHandlerBase<AssignPenaltyOutcomeLocationCommand>
{
	public AssignPenaltyOutcomeLocationCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new AssignPenaltyOutcomeLocationCommandValidation())
	{
	}

	protected override void Execute(AssignPenaltyOutcomeLocationCommand command, Fixture fixture)
	{
		fixture.AssignPenaltyOutcomeLocation(command.GameActionId, command.Section, CommandTranslator.Translate(command.LocationWithinSection));
	}
}
