/*
 * Immutable base for events identified by an int Id, with a period and an optional TimeSpan.
 */
using QuadeTra.LiveStats.Core;


    namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.Timeouts;

public class TimestampedEvent(int id, Period period, TimeSpan? time) : IIdentifiable<int>
{
    public int Id { get; } = id;
    public Period Period { get; } = period;
    public TimeSpan? Time { get; } = time;
}
