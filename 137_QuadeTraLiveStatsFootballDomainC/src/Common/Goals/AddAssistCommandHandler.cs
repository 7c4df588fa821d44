/*
 * Records an assist against an existing game action: the command's GameActionId, TeamId and
 * PlayerId go straight to Fixture.AddAssist. The base handler is built with
 * AddAssistCommandValidation, and Execute adds no logic of its own.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Goals;

internal class AddAssistCommandHandler : FootballCommandHandlerBase<AddAssistCommand>
{
	public AddAssistCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new AddAssistCommandValidation())
	{
	}

	protected override void Execute(AddAssistCommand command, Fixture fixture)
	{
		fixture.AddAssist(command.GameActionId, command.TeamId, command.PlayerId);
	}
}
