/*
 * Internal statistician role enum; Opertator is zero, Caller one.
 */
namespace QuadeTra.LiveStats.Basketball.Domain
{
    internal enum StatisticianRole
    {
        Opertator,
        Caller
    }
}
