/*
 * Binds jump ball attributes to the shared basketball event envelope, adding no members.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.JumpBalls
{
    public sealed class JumpBallEvent : BasketballEvent<JumpBallAttributes>;
}
