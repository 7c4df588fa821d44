/*
 * Outcome of a head coach challenge, numbered from 1, so the default value 0 names neither
 * outcome.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Commands.HeadCoachChallenge;

public enum HeadCoachChallengeOutcome
{
    Unsuccessful = 1,
    Successful = 2
}
