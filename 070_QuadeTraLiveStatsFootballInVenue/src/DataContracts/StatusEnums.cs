using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts
{
    /// <summary>
    /// The match status of the status message; nothing sets it yet, so it goes out unspecified.
    /// </summary>
    [DataContract]
    public enum MatchStatus
    {
        [EnumMember(Value = "")] Unspecified
    }

    /// <summary>
    /// The period status of the status message; nothing sets it yet, so it goes out unspecified.
    /// </summary>
    [DataContract]
    public enum PeriodStatus
    {
        [EnumMember(Value = "")] Unspecified
    }
}
