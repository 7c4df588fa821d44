/*
 * Period lifecycle; Pending and InProgress alias Setuped and Started, sharing values.
 */
namespace QuadeTra.LiveStats.Football.Aggregators.ActivePeriod
{
    public enum PeriodState
    {
        Setuped,
        Started,
        Ended,
        Confirmed,
        Pending = Setuped,
        InProgress = Started
    }
}
