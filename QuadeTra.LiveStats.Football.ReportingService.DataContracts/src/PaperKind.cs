using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.ReportingService.DataContracts
{
    /// <summary>
    /// The paper sizes a report can be printed on.
    /// </summary>
    [DataContract]
    public enum PaperKind
    {
        [EnumMember] Letter,
        [EnumMember] A2,
        [EnumMember] A3,
        [EnumMember] A4,
        [EnumMember] A5,
        [EnumMember] A6
    }
}
