/*
 * Sets a penalty's pitch location. The command's PitchLocation is converted by
 * CommandTranslator.Translate and then passed with the GameActionId to
 * Fixture.AssignPenaltyPitchLocation. AssignPenaltyPitchLocationCommandValidation is handed to the
 * base handler.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Penalties;

internal class AssignPenaltyPitchLocationCommandHandler : FootballCommandHandlerBase<AssignPenaltyPitchLocationCommand>
{
	public AssignPenaltyPitchLocationCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new AssignPenaltyPitchLocationCommandValidation())
	{
	}

	protected override void Execute(AssignPenaltyPitchLocationCommand command, Fixture fixture)
	{
		fixture.AssignPenaltyPitchLocation(command.GameActionId, CommandTranslator.Translate(command.PitchLocation));
	}
}
