/*
 * Lists the report types for the game book in two serializable collections; both are required, so
 * an object initializer must set each or the code does not compile.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Reports;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports;

[ExcludeFromCodeCoverage]
[DataContract]
public sealed record GameBookConfiguration
{
    [DataMember]
    public required IReadOnlyCollection<ReportType> DefaultReports { get; init; }

    [DataMember]
    public required IReadOnlyCollection<ReportType> AdditionalReports { get; init; }
}
