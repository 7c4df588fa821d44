using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts
{
    /// <summary>
    /// Period types; the wire values are upper case, unlike the action enums.
    /// </summary>
    [DataContract]
    public enum PeriodType
    {
        [EnumMember(Value = "EXTRATIME")] ExtraTime,
        [EnumMember(Value = "PENALTYSHOOTOUT")] PenaltyShootOut,
        [EnumMember(Value = "REGULAR")] Regular
    }
}
