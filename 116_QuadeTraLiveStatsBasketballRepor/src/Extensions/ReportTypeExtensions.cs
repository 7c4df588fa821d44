/*
 * Maps a report type to its display name; only the scoresheet type is recognised, and any other
 * value throws ArgumentOutOfRangeException.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;

namespace QuadeTra.LiveStats.Basketball.ReportingStorage.Extensions;

public static class ReportTypeExtensions
{
    public static string GetName(this ReportType reportType) =>
        reportType switch
        {
            ReportType.ScoreSheet => "Scoresheet",
            _ => throw new ArgumentOutOfRangeException(nameof(reportType), "Report type is not supported")
        };
}
