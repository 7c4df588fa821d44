/*
 * Handles ChangeBallLocationCommand with a fixed ChangeBallLocationCommandValidation instead of an
 * injected one, so no other validation can be passed in through the constructor.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.BallHandling;
using QuadeTra.LiveStats.Football.Domain.Commands.BallHandling;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.BallHandling;

/// <summary>
/// Moves the ball to a pitch location at the given game time.
/// </summary>
internal class ChangeBallLocationCommandHandler : FootballCommandHandlerBase<ChangeBallLocationCommand>
{
    public ChangeBallLocationCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new ChangeBallLocationCommandValidation())
    {
    }

    protected override void Execute(ChangeBallLocationCommand command, Fixture fixture)
    {
        // CommandTranslator.Translate converts the command's location before it reaches the
        // fixture, together with the game time and the command's timestamp.
        fixture.ChangeBallLocation(command.GameTime, command.TimeStampUtc, CommandTranslator.Translate(command.Location));
    }
}
