/*
 * The report section of the rules only wraps the required, serializable report configuration.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports;

[ExcludeFromCodeCoverage]
[DataContract]
public sealed record ReportRules
{
    [DataMember]
    public required ReportConfiguration Configuration { get; init; }
}
