/*
 * Holds one required header flag: whether to include the unofficial-results watermark.
 */
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet;

public sealed class ScoresheetHeaderData
{
    public required bool IncludeUnofficialResultsWatermark { get; init; }
}
