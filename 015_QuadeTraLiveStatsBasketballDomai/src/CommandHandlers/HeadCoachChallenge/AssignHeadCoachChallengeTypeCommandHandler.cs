/*
 * Handles setting a head coach challenge's subtype. The handler translates the command's SubType
 * and passes it to the fixture with the challenge id.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.HeadCoachChallenge;

public sealed class AssignHeadCoachChallengeTypeCommandHandler : CommandHandlerBase<AssignHeadCoachChallengeTypeCommand>
{
    public AssignHeadCoachChallengeTypeCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    /// <summary>
    /// The fixture resolves the challenge by HeadCoachChallengeId; this handler does no lookup
    /// itself.
    /// </summary>
    protected override void Execute(Fixture fixture, AssignHeadCoachChallengeTypeCommand command) =>
        fixture.AssignHeadCoachChallengeType(command.HeadCoachChallengeId, command.SubType.Translate());
}
