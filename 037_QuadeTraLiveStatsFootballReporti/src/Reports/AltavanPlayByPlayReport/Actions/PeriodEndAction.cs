/*
 * Formats the end of a period with the stored time, padded to two-digit fields, in square
 * brackets.
 */
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;

public sealed class PeriodEndAction : PlayByPlayAction
{
    public PeriodEndAction(TimeSpan time)
        : base(time)
    {
    }

    public override string GetFormattedMessage()
    {
        return $"End of period [{FormatTime()}].";
    }
}
