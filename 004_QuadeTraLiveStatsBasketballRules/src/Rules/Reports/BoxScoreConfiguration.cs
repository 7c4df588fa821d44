/*
 * Immutable record, serialized through data contracts, that names which report type is the default
 * box score; callers must set it when constructing.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Basketball.Rulesets.Models.Reports;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports;

[ExcludeFromCodeCoverage]
[DataContract]
public sealed record BoxScoreConfiguration
{
    [DataMember]
    public required ReportType DefaultBoxScoreReport { get; init; }
}
