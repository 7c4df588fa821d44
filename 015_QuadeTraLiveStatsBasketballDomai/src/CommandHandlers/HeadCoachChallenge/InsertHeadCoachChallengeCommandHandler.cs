/*
 * Inserts a head coach challenge at a chosen position in the game. The insert time is translated
 * against the fixture's current game rules, so the same command can yield different times under
 * different rules.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.HeadCoachChallenge;

public sealed class InsertHeadCoachChallengeCommandHandler : CommandHandlerBase<InsertHeadCoachChallengeCommand>
{
    public InsertHeadCoachChallengeCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    /// <summary>
    /// Position, time, team, outcome and subtype all go to the fixture in one call.
    /// </summary>
    protected override void Execute(Fixture fixture, InsertHeadCoachChallengeCommand command) =>
        fixture.InsertHeadCoachChallenge(command.Position.Translate(), command.InsertTime.Translate(fixture.GameRules), command.TeamId.Translate(), command.Outcome.Translate(), command.SubType.Translate());
}
