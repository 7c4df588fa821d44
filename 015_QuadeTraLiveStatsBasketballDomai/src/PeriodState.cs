/*
 * Period states in declared order. Pending is 0 and is the default for an unset PeriodState.
 */
namespace QuadeTra.LiveStats.Basketball.Domain;

internal enum PeriodState
{
    Pending,
    Started,
    Ended,
    Confirmed
}
