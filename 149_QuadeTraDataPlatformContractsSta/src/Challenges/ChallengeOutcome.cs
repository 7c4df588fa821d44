/*
 * Challenge outcomes; Unknown is listed first, so it is zero and the default.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Challenges
{
    public enum ChallengeOutcome
    {
        Unknown,
        Successful,
        Unsuccessful
    }
}
