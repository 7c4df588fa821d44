/*
 * Adds an injury to a fixture by passing the command's game time, UTC timestamp, team and
 * off-pitch flag to Fixture.AddInjury. No player id is passed here, and AddInjuryCommandValidation
 * is handed to the base handler.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Injuries;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Injuries;

internal class AddInjuryCommandHandler : FootballCommandHandlerBase<AddInjuryCommand>
{
	public AddInjuryCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new AddInjuryCommandValidation())
	{
	}

	protected override void Execute(AddInjuryCommand command, Fixture fixture)
	{
		fixture.AddInjury(command.GameTime, command.TimeStampUtc, command.TeamId, command.IsOffPitch);
	}
}
