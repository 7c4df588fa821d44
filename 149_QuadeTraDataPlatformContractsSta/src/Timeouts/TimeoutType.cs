/*
 * Timeout kinds; the members mirror ChallengeType in name and order.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Timeouts
{
    public enum TimeoutType
    {
        Unknown,
        Full,
        Short,
        Officials,
        Media,
        Commercials
    }
}
