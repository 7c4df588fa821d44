/*
 * Snapshot of one game clock: remaining time, running flag, UTC stamp and whether a device
 * reported it.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface;

internal sealed class ClockState
{
    public DateTime UtcTime { get; set; }
    public TimeSpan? RemainingTime { get; set; }
    public bool IsClockRunning { get; set; }
    public bool FromDevice { get; set; }
}
