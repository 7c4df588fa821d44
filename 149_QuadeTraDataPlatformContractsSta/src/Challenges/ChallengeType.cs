/*
 * Challenge kinds; the members match TimeoutType in name and order.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Challenges
{
    public enum ChallengeType
    {
        Unknown,
        Full,
        Short,
        Officials,
        Media,
        Commercials
    }
}
