/*
 * Handles the head coach challenge command by translating its clock time and team id with
 * CommandModelTranslator and passing both to the fixture's RegisterHeadCoachChallenge method.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Fouls;

public class RegisterHeadCoachChallengeCommandHandler : CommandHandlerBase<RegisterHeadCoachChallengeCommand>
{
    public RegisterHeadCoachChallengeCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
    {
    }

    /// <summary>
    /// Execute adds no checks of its own, so any validation of the clock time or team id rests with
    /// the translator and the fixture.
    /// </summary>
    protected override void Execute(Fixture fixture, RegisterHeadCoachChallengeCommand command)
    {
        fixture.RegisterHeadCoachChallenge(
            CommandModelTranslator.Translate(command.ClockTime),
            CommandModelTranslator.Translate(command.TeamId));
    }
}
