/*
 * Binds turnover attributes to the shared basketball event envelope, adding no members.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Turnovers
{
    public sealed class TurnoverEvent : BasketballEvent<TurnoverAttributes>;
}
