/*
 * A serializable snapshot of a game clock that the clock events carry, made of a UTC timestamp,
 * the remaining time and a running flag.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;

[DataContract]
public sealed class ClockStateDto
{
    public ClockStateDto() {}

    /// <summary>
    /// Sets all three members directly, with no checks, so a negative remaining time or a non-UTC
    /// DateTime is stored exactly as given.
    /// </summary>
    public ClockStateDto(DateTime timeStampUtc, TimeSpan remainingTime, bool isRunning)
    {
        TimeStampUtc = timeStampUtc;
        RemainingTime = remainingTime;
        IsRunning = isRunning;
    }

    [DataMember(Name = "timeStampUtc")]
    public DateTime TimeStampUtc { get; set; }

    [DataMember(Name = "remainingTime")]
    public TimeSpan RemainingTime { get; set; }

    [DataMember(Name = "isRunning")]
    public bool IsRunning { get; set; }
}
