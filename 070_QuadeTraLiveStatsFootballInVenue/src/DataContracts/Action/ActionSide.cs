using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Action
{
    /// <summary>
    /// The side of the pitch the acting team attacks; Unspecified is written as an empty string.
    /// </summary>
    [DataContract]
    public enum ActionSide
    {
        [EnumMember(Value = "")] Unspecified,
        [EnumMember(Value = "left")] Left,
        [EnumMember(Value = "right")] Right
    }
}
