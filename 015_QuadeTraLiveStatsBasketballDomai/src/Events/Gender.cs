/*
 * Gender values used in event data; Unspecified is zero.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public enum Gender
    {
        Unspecified,    // per entity
        Male,
        Female
    }
}
