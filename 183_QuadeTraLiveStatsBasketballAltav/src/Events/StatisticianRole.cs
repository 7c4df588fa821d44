/*
 * Opertator is 0 and Caller is 1; an unset role defaults to Opertator.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public enum StatisticianRole
    {
        Opertator,
        Caller
    }
}
