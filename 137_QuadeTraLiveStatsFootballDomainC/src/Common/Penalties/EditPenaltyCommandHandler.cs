/*
 * Rewrites a penalty's recorded details in one Fixture.EditPenalty call. The action id and UTC
 * timestamp come from the command, and the rest come from its GameAction payload. The two location
 * values are translated inline, and the rest pass through as they are.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Penalties;

public class EditPenaltyCommandHandler : EditGameActionCommandHandler<EditPenaltyCommand>
{
	public EditPenaltyCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new EditPenaltyCommandValidation())
	{
	}

	protected override void DoExecute(EditPenaltyCommand command, Fixture fixture)
	{
		var action = command.GameAction;
		// Var?.Outcome and Var?.Reason both become null when the payload has no Var, so a penalty
		// without VAR data is sent with null VAR fields. The argument order matches the insert
		// handler, except that the action id comes first here and no relative position is passed.
		fixture.EditPenalty(command.GameActionId,
			action.GameTime,
            action.TakenGameTime,
			command.TimeStampUtc,
			action.TeamId,
			CommandTranslator.Translate(action.PitchLocation),
			action.Reason,
			action.FouledPlayerId,
            action.FoulAgainstPlayerId,
            action.TakingPlayerId,
			action.Outcome,
			action.Section,
			CommandTranslator.Translate(action.LocationWithinSection),
			action.RetakesCount,
			action.WasSaved,
            action.Description,
			action.CausedByActionId,
			action.Var?.Outcome,
			action.Var?.Reason
        );
	}
}
