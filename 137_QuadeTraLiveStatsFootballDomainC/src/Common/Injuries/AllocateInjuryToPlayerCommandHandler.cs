/*
 * Links an already recorded injury action to a player: Fixture.AllocateInjuryToPlayer receives the
 * command's GameActionId and PlayerId. The base handler is built with
 * AllocateInjuryToPlayerCommandValidation, and Execute adds no checks of its own, so any rule
 * about which injuries can take a player sits outside this class.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Injuries;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Injuries;

internal class AllocateInjuryToPlayerCommandHandler : FootballCommandHandlerBase<AllocateInjuryToPlayerCommand>
{
	public AllocateInjuryToPlayerCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new AllocateInjuryToPlayerCommandValidation())
	{
	}

	protected override void Execute(AllocateInjuryToPlayerCommand command, Fixture fixture)
	{
		fixture.AllocateInjuryToPlayer(command.GameActionId, command.PlayerId);
	}
}
