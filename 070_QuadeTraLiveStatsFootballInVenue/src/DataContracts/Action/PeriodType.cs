using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Action
{
    /// <summary>
    /// Period types; the wire values are upper case, unlike the action enums.
    /// </summary>
    [DataContract]
    public enum PeriodType
    {
        [EnumMember(Value = "REGULAR")] Regular,
        [EnumMember(Value = "OVERTIME")] Overtime,
        [EnumMember(Value = "PENALTYSHOOTOUT")] PenaltyShootout
    }
}
