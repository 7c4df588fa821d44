/*
 * Handles setting a head coach challenge outcome. The handler translates the command's outcome and
 * passes it to the fixture together with the challenge id.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.HeadCoachChallenge;

public sealed class AssignHeadCoachChallengeOutcomeCommandHandler : CommandHandlerBase<AssignHeadCoachChallengeOutcomeCommand>
{
    public AssignHeadCoachChallengeOutcomeCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    /// <summary>
    /// The fixture resolves the challenge by HeadCoachChallengeId; this handler does no lookup
    /// itself.
    /// </summary>
    protected override void Execute(Fixture fixture, AssignHeadCoachChallengeOutcomeCommand command) =>
        fixture.AssignHeadCoachChallengeOutcome(command.HeadCoachChallengeId, command.Outcome.Translate());
}
