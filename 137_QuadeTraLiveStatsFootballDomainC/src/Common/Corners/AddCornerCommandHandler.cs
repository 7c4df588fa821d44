/*
 * Handles AddCornerCommand with a fixed AddCornerCommandValidation and records the corner on the
 * fixture; the pitch corner is not part of this command and is set through the separate
 * AssignPitchCornerCommand.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Corner;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Corners;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Corners;

/// <summary>
/// Records a corner for a team at the given game time.
/// </summary>
internal class AddCornerCommandHandler : FootballCommandHandlerBase<AddCornerCommand>
{
    public AddCornerCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new AddCornerCommandValidation())
    {
    }

    protected override void Execute(AddCornerCommand command, Fixture fixture)
    {
        fixture.AddCorner(command.GameTime, command.TimeStampUtc, command.TeamId);
    }
}
