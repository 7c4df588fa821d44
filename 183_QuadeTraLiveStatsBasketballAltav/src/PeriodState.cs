/*
 * Internal period states; default(PeriodState) is Pending, then Started 1, Ended 2, Confirmed 3.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    internal enum PeriodState
    {
        Pending,
        Started,
        Ended,
        Confirmed
    }
}
