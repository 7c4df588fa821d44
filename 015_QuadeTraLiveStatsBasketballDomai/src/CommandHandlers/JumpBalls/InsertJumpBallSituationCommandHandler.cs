/*
 * Inserts a jump-ball situation at a chosen position in the game. Its insert time is translated
 * against the fixture's current game rules, and its reason is translated into the domain form.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.JumpBalls;

public sealed class InsertJumpBallSituationCommandHandler : CommandHandlerBase<InsertJumpBallSituationCommand>
{
    public InsertJumpBallSituationCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    /// <summary>
    /// Position, time and reason go to the fixture in one call.
    /// </summary>
    protected override void Execute(Fixture fixture, InsertJumpBallSituationCommand command) =>
        fixture.InsertJumpBallSituation(command.Position.Translate(), command.InsertTime.Translate(fixture.GameRules),
                                        command.Reason.Translate());
}
