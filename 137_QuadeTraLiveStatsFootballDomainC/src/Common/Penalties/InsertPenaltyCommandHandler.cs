/*
 * Inserts a penalty at a chosen place among a fixture's game actions and returns the int that
 * Fixture.InsertPenalty gives back. Location, location within section and relative position are
 * converted by CommandTranslator.Translate into locals first. They are then passed with the
 * payload's other penalty fields and the command's UTC timestamp. InsertPenaltyCommandValidation
 * is given to the base handler.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Penalties;

public class InsertPenaltyCommandHandler : InsertGameActionCommandHandlerBase<InsertPenaltyCommand>
{
	public InsertPenaltyCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new InsertPenaltyCommandValidation())
	{
	}

	protected override int DoExecute(InsertPenaltyCommand command, Fixture fixture)
	{
		var action = command.GameAction;

		// Each Translate call maps a command-side value into the form Fixture.InsertPenalty takes.
		var location = CommandTranslator.Translate(action.PitchLocation);
		var locationWithinSection = CommandTranslator.Translate(action.LocationWithinSection);
		var relativePosition = CommandTranslator.Translate(command.GameActionRelativePosition);
		
		// No game action id is passed, unlike EditPenalty. Relative position sits after
		// Description. When the payload has no Var, both VAR arguments are null.
		return fixture.InsertPenalty(action.GameTime,
            action.TakenGameTime,
			command.TimeStampUtc,
			action.TeamId,
			location,
			action.Reason,
			action.FouledPlayerId,
            action.FoulAgainstPlayerId,
			action.TakingPlayerId,
			action.Outcome,
			action.Section,
			locationWithinSection,
			action.RetakesCount,
			action.WasSaved,
			action.Description,
			relativePosition,
			action.CausedByActionId,
			action.Var?.Outcome,
			action.Var?.Reason
        );
	}
}
