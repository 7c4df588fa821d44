/*
 * Binds timeout attributes to the shared basketball event envelope, adding no members.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Timeouts
{
    public sealed class TimeoutEvent : BasketballEvent<TimeoutAttributes>;
}
