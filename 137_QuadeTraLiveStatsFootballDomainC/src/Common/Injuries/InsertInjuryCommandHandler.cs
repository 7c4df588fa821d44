/*
 * Inserts an injury action at a chosen place among a fixture's game actions. The command's
 * relative position is first converted by CommandTranslator.Translate into the form
 * Fixture.InsertInjury takes. It is then passed with the payload's team, off-pitch flag, player
 * and game time and the command's UTC timestamp.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Injuries;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Injuries;

internal class InsertInjuryCommandHandler : InsertGameActionCommandHandlerBase<InsertInjuryCommand>
{
	public InsertInjuryCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new InsertInjuryCommandValidation())
	{
	}

	/// <summary>
	/// Returns the int from Fixture.InsertInjury unchanged to the insert base handler.
	/// </summary>
	protected override int DoExecute(InsertInjuryCommand command, Fixture fixture)
	{
		var action = command.GameAction;
		var relativePosition = CommandTranslator.Translate(command.GameActionRelativePosition);
		return fixture.InsertInjury(
			relativePosition,
			action.TeamId,
			action.IsOffPitch,
			action.PlayerId,
			action.GameTime,
			command.TimeStampUtc
		);
	}
}
