/*
 * Binds challenge attributes to the shared basketball event envelope, adding no members.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Challenges
{
    public sealed class ChallengeEvent : BasketballEvent<ChallengeAttributes>;
}
