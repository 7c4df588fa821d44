/*
 * Rewrites an existing injury action. The team, off-pitch flag, player and game time come from the
 * command's GameAction payload, while the action id and UTC timestamp come from the command
 * itself; all go to Fixture.EditInjury.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Injuries;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Injuries;

internal class EditInjuryCommandHandler : EditGameActionCommandHandler<EditInjuryCommand>
{
	/// <summary>
	/// Null is passed where most handlers here pass a validation object.
	/// </summary>
	public EditInjuryCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, null)
	{
	}

	protected override void DoExecute(EditInjuryCommand command, Fixture fixture)
	{
		var action = command.GameAction;
		fixture.EditInjury(command.GameActionId,
			action.TeamId,
			action.IsOffPitch,
			action.PlayerId,
			action.GameTime,
			command.TimeStampUtc
        );
	}
}
