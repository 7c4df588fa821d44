/*
 * Sets the period clock time of an existing head coach challenge. The command's clock time is
 * translated, then passed with the challenge id to the fixture.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.HeadCoachChallenge;

public sealed class SetHeadCoachChallengePeriodTimeCommandHandler : CommandHandlerBase<SetHeadCoachChallengePeriodTimeCommand>
{
    public SetHeadCoachChallengePeriodTimeCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    /// <summary>
    /// Only the time changes; team, outcome and subtype are left to other commands.
    /// </summary>
    protected override void Execute(Fixture fixture, SetHeadCoachChallengePeriodTimeCommand command) =>
        fixture.SetHeadCoachChallengePeriodTime(command.HeadCoachChallengeId, command.ClockTime.Translate());
}
