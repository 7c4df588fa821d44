/*
 * Formats the start of a period, using the Phase extension ToAltavanLongFormat for the period
 * wording and FormatTime for the bracketed clock; Phase stays readable to callers.
 */
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.ReportingService.Formatting;
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;

public sealed class PeriodStartAction : PlayByPlayAction
{
    public PeriodStartAction(Phase phase, TimeSpan time)
        : base(time)
    {
        Phase = phase;
    }

    public Phase Phase { get; }

    public override string GetFormattedMessage()
    {
        return $"Start of {Phase.ToAltavanLongFormat()} [{FormatTime()}].";
    }
}
