/*
 * A timeout slot that stores the game minute it was taken; a completed slot with no minute is
 * crossed out.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.Timeouts;

public sealed class TimeoutBox : CrossableBase
{
    /// <summary>
    ///     Clock time minute
    /// </summary>
    public int? TakenAtGameMinute { get; set; }

    public override bool IsCrossedOut => IsCompleted && !TakenAtGameMinute.HasValue;
}
