/*
 * Binds lineup attributes to the shared basketball event envelope, adding no members.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Lineup
{
    public sealed class LineupEvent : BasketballEvent<LineupAttributes>;
}
