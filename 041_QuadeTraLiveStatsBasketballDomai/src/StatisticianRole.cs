/*
 * Statistician roles; Opertator is 0 and so the default.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

public enum StatisticianRole
{
    Opertator,
    Caller
}
