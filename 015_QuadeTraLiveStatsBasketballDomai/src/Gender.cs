/*
 * Internal gender enum holding the same three values, Unspecified first.
 */
namespace QuadeTra.LiveStats.Basketball.Domain
{
    internal enum Gender
    {
        Unspecified,
        Male,
        Female
    }
}
