/*
 * Internal team advantage enum, without any serialization attributes.
 */
namespace QuadeTra.LiveStats.Basketball.Domain
{
    internal enum TeamAdvantage
    {
        Unknown,
        Home,
        Away
    }
}
