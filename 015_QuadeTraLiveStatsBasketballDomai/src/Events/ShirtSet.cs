/*
 * Which shirt set a team wears; Unknown is the zero default.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public enum ShirtSet
    {
        Unknown,
        Home,
        Away
    }
}
