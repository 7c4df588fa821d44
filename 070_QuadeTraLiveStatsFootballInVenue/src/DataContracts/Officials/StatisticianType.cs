using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Officials
{
    /// <summary>
    /// The statistician's role, written in upper case; Unspecified is written as an empty string.
    /// </summary>
    [DataContract]
    public enum StatisticianType
    {
        [EnumMember(Value = "")] Unspecified,
        [EnumMember(Value = "OPERATOR")] Operator,
        [EnumMember(Value = "CALLER")] Caller
    }
}
