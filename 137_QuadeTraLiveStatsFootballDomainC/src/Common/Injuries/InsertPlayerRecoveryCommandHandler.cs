/*
 * Inserts a player-recovery action at a chosen place among a fixture's game actions. The relative
 * position is converted by CommandTranslator.Translate, then passed with the payload's InjuryId
 * and GameTime and the command's UTC timestamp to Fixture.InsertPlayerRecovery.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Recoveries;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Injuries;

internal class InsertPlayerRecoveryCommandHandler : InsertGameActionCommandHandlerBase<InsertPlayerRecoveryCommand>
{
	public InsertPlayerRecoveryCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new InsertPlayerRecoveryCommandValidation())
	{
	}

	/// <summary>
	/// Returns the int from Fixture.InsertPlayerRecovery as is, with no further work here.
	/// </summary>
	protected override int DoExecute(InsertPlayerRecoveryCommand command, Fixture fixture)
	{
		var action = command.GameAction;
		var relativePosition = CommandTranslator.Translate(command.GameActionRelativePosition);
		return fixture.InsertPlayerRecovery(relativePosition,
			action.InjuryId,
			action.GameTime,
			command.TimeStampUtc
		);
	}
}
