/*
 * Adds a new throw-in for a team. Execute passes the game time, UTC timestamp and team id to
 * Fixture.AddThrowIn, and the base class gets an AddThrowInCommandValidation. The attribute on
 * Execute names InProgress as the only allowed fixture status.
 */
using QuadeTra.LiveStats.Core.Attributes;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.ThrowIn;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.ThrowIns;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.ThrowIns;

internal class AddThrowInCommandHandler : FootballCommandHandlerBase<AddThrowInCommand>
{
    public AddThrowInCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new AddThrowInCommandValidation())
    {
    }

    [ValidateFixtureStatus(AllowedStatus.InProgress)]
    protected override void Execute(AddThrowInCommand command, Fixture fixture)
    {
        fixture.AddThrowIn(command.GameTime, command.TimeStampUtc, command.TeamId);
    }
}
