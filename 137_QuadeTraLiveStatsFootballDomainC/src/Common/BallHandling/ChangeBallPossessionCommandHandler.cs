/*
 * Handles ChangeBallPossessionCommand with its own fixed validation, then hands the game time, the
 * command timestamp and the team in possession straight to the fixture; unlike the ball location,
 * nothing is translated.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.BallHandling;
using QuadeTra.LiveStats.Football.Domain.Commands.BallHandling;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.BallHandling;

/// <summary>
/// Gives the ball to a team at the given game time.
/// </summary>
internal class ChangeBallPossessionCommandHandler : FootballCommandHandlerBase<ChangeBallPossessionCommand>
{
    public ChangeBallPossessionCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new ChangeBallPossessionCommandValidation())
    {
    }

    protected override void Execute(ChangeBallPossessionCommand command, Fixture fixture)
    {
        // The timestamp comes from the command, not from the clock.
        fixture.ChangeBallPossession(command.GameTime, command.TimeStampUtc, command.TeamInPossession);
    }
}
