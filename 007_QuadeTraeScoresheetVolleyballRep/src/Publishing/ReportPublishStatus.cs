/*
 * Report publishing states, serialized through data contracts as the camelCase string in each
 * EnumMember, such as inProgress.
 */
using System.Runtime.Serialization;
namespace QuadeTra.eScoresheet.Volleyball.Reporting.Publishing
{
    [DataContract]
    public enum ReportPublishStatus
    {
        [EnumMember(Value="notStarted")]
        NotStarted,
        [EnumMember(Value="inProgress")]
        InProgress,
        [EnumMember(Value="published")]
        Published,
        [EnumMember(Value="failed")]
        Failed
    }
}
