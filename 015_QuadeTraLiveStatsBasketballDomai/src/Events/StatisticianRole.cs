/*
 * Roles a statistician can hold; Opertator is zero, Caller one.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public enum StatisticianRole
    {
        Opertator,
        Caller,
    }
}
