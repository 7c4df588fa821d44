/*
 * Binds rebound attributes to the shared basketball event envelope, adding no members.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Rebounds
{
    public sealed class ReboundEvent : BasketballEvent<ReboundAttributes>;
}
