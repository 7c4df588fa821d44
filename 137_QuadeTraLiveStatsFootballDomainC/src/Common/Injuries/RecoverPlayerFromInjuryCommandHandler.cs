/*
 * Records a player's recovery from injury by passing the command's game time, UTC timestamp, team
 * and player to Fixture.RecoverPlayerFromInjury. Unlike InsertPlayerRecoveryCommandHandler, it
 * names a team and player rather than an injury id, and it takes no relative position.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Injuries;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Injuries;

internal class RecoverPlayerFromInjuryCommandHandler : FootballCommandHandlerBase<RecoverPlayerFromInjuryCommand>
{
	public RecoverPlayerFromInjuryCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new RecoverPlayerFromInjuryCommandValidation())
	{
	}

	protected override void Execute(RecoverPlayerFromInjuryCommand command, Fixture fixture)
	{
		fixture.RecoverPlayerFromInjury(command.GameTime, command.TimeStampUtc, command.TeamId, command.PlayerId);
	}
}
