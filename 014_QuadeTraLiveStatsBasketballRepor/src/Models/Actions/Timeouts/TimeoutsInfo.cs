/*
 * Groups timeout slots into first-half, second-half and overtime lists, each starting empty.
 */
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.Timeouts;

public sealed class TimeoutsInfo
{
    public List<TimeoutBox> FirstHalf { get; set; } = [];

    public List<TimeoutBox> SecondHalf { get; set; } = [];

    public List<TimeoutBox> Overtimes { get; set; } = [];
}
