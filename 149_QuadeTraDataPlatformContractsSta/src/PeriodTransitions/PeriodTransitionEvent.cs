/*
 * Binds period transition attributes to the shared basketball event envelope, adding no members.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.PeriodTransitions
{
    public sealed class PeriodTransitionEvent : BasketballEvent<PeriodTransitionAttributes>;
}
