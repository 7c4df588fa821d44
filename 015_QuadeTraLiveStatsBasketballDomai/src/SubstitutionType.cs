/*
 * Direction of a substitution; In is zero, Out one.
 */
namespace QuadeTra.LiveStats.Basketball.Domain
{
    public enum SubstitutionType
    {
        In,
        Out
    }
}
