/*
 * In is 0 and Out is 1, while ActionSubtype numbers In and Out 40 and 41.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    public enum SubstitutionType
    {
        In,
        Out
    }
}
