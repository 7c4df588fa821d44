/*
 * Binds protest attributes to the shared basketball event envelope, adding no members.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Protests
{
    public sealed class ProtestEvent : BasketballEvent<ProtestAttributes>;
}
