/*
 * A head-coach challenge slot that holds the period label and the clock minute at which a
 * challenge was taken.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.HeadCoachChallenges;

public sealed class HeadCoachChallengeBox : CrossableBase
{
    /// <summary>
    ///     For e.g.: "2T"
    /// </summary>
    public string? PeriodLabel { get; set; }

    /// <summary>
    ///     Clock time minute
    /// </summary>
    public int? TakenAtMinute { get; set; }

    public bool IsEmpty => PeriodLabel == null && !TakenAtMinute.HasValue;

    /// <summary>
    /// Same test as IsCompleted &amp;&amp; IsEmpty: a completed slot with no label and no minute is
    /// crossed out.
    /// </summary>
    public override bool IsCrossedOut => IsCompleted && PeriodLabel == null && !TakenAtMinute.HasValue;
}
