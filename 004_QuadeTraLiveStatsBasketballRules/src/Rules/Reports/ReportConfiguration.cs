/*
 * Gathers report settings: the offered report types, the one for quick print, paper size and
 * margins, and nested game book, box score and scoresheet settings. Every member is required and
 * serialized.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Reports;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports.Scoresheet;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports;

/// <summary>
/// Record equality compares the nested records by value, but the collection by its own Equals.
/// </summary>
[ExcludeFromCodeCoverage]
[DataContract]
public sealed record ReportConfiguration
{
    [DataMember]
    public required IReadOnlyCollection<ReportType> AvailableReports { get; init; }

    [DataMember]
    public required ReportType QuickPrintReport { get; init; }

    [DataMember]
    public required PaperKind PaperKind { get; init; }

    [DataMember]
    public required PageMargins PageMargins { get; init; }

    [DataMember]
    public required GameBookConfiguration GameBook { get; init; }

    [DataMember]
    public required BoxScoreConfiguration BoxScore { get; init; }

    [DataMember]
    public required ScoresheetConfiguration Scoresheet { get; init; }
}
