/*
 * Registers a new head coach challenge for a team at the command's clock time. Both values are
 * translated before the fixture records the challenge.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.HeadCoachChallenge;

public sealed class RegisterHeadCoachChallengeCommandHandler : CommandHandlerBase<RegisterHeadCoachChallengeCommand>
{
    public RegisterHeadCoachChallengeCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    /// <summary>
    /// Outcome and subtype are not set here; other commands assign them later by challenge id.
    /// </summary>
    protected override void Execute(Fixture fixture, RegisterHeadCoachChallengeCommand command) =>
        fixture.RegisterHeadCoachChallenge(command.ClockTime.Translate(), command.TeamId.Translate());
}
