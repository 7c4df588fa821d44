using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts
{
    /// <summary>
    /// The pitch area of an action as seen from the acting team; Undefined is the default and is written as an empty string.
    /// </summary>
    [DataContract]
    public enum ActionArea
    {
        [EnumMember(Value = "")] Undefined,
        [EnumMember(Value = "defensive")] Defensive,
        [EnumMember(Value = "defensivemidfield")] DefensiveMidfield,
        [EnumMember(Value = "offensive")] Offensive,
        [EnumMember(Value = "offensivemidfield")] OffensiveMidfield
    }
}
