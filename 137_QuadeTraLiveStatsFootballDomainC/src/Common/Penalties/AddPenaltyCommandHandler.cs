/*
 * Records a new penalty and the changes around it on one fixture, in a fixed order: possession
 * change, penalty creation, optional VAR linkage, then clearing dangerous-play risks.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Risks;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Penalties;

internal class AddPenaltyCommandHandler : FootballCommandHandlerBase<AddPenaltyCommand>
{
	public AddPenaltyCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new AddPenaltyCommandValidation())
	{
	}

	protected override void Execute(AddPenaltyCommand command, Fixture fixture)
	{
		// Holds the new penalty's key. It stays null until one of the two add calls below fills
		// it.
		int? key = null;

		// Possession passes to the penalty's team before the penalty itself is added.
		fixture.ChangeBallPossession(command.GameTime, command.TimeStampUtc, command.TeamId);

		if (command.CausedByActionId.HasValue)
		{
			key = fixture.AddPenaltyFromAction(command.TeamId, command.GameTime, command.TimeStampUtc, command.CausedByActionId.Value);
		}

		// Falls back to a plain penalty when no CausedByActionId was given, or when the
		// from-action call left key null. The VAR step below reads key.Value.
		key ??= fixture.AddPenalty(command.TeamId, command.GameTime, command.TimeStampUtc);

		// When a VAR check started this penalty, the VAR is tied to the new penalty's key and its
		// outcome is set to ActionStands.
		if (command.StartedBecauseOfVarId.HasValue)
		{
			fixture.AssignVar(command.StartedBecauseOfVarId.Value, key.Value, command.TimeStampUtc);
			fixture.AssignVarOutcome(command.StartedBecauseOfVarId.Value, VarOutcome.ActionStands, command.TimeStampUtc);
		}

		// Dangerous-play risks are cleared last, at the command's game time.
		fixture.ClearActionRisks(command.TimeStampUtc, command.GameTime, ActionRiskType.DangerousPlay);
	}
}
