/*
 * Carries the settings for a box score report: the required box score type, whether efficiency is
 * shown (on unless set otherwise) and whether two-pointers are shown.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.BoxScore;

public sealed record BoxScoreReportContext : ReportContext
{
    public required BoxScoreType Type { get; init; }
    
    public bool IncludeEfficiency { get; init; } = true;
    
    public bool IncludeTwoPointers { get; init; }
}
