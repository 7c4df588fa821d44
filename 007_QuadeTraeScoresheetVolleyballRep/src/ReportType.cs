using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Reporting;

/// <summary>
/// Lists the kinds of report; Scoresheet serializes as "scoresheet" in data contracts.
/// </summary>
[DataContract]
public enum ReportType
{
    [EnumMember(Value = "scoresheet")]
    Scoresheet,
}
