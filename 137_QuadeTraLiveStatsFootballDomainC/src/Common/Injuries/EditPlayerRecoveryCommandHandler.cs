/*
 * Rewrites an existing player-recovery action by passing the command's GameActionId, the payload's
 * InjuryId and GameTime, and the command's UTC timestamp to Fixture.EditPlayerRecovery.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Injuries;

internal class EditPlayerRecoveryCommandHandler : EditGameActionCommandHandler<EditPlayerRecoveryCommand>
{
	/// <summary>
	/// The base handler gets null instead of a validation object.
	/// </summary>
	public EditPlayerRecoveryCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, null)
	{
	}

	protected override void DoExecute(EditPlayerRecoveryCommand command, Fixture fixture)
	{
		var action = command.GameAction;
		fixture.EditPlayerRecovery(command.GameActionId,
			action.InjuryId,
			action.GameTime,
			command.TimeStampUtc
        );
	}
}
