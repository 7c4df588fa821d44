/*
 * Binds clock attributes to the shared basketball event envelope, adding no members.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Clocks
{
    public sealed class ClockEvent : BasketballEvent<ClockAttributes>;
}
