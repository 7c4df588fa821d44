/*
 * Binds match status attributes to the shared basketball event envelope, adding no members.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.MatchStatusChange
{
    public sealed class MatchStatusChangeEvent : BasketballEvent<MatchStatusChangeAttributes>;
}
