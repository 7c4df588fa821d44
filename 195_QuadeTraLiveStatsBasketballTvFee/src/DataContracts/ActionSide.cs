using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    /// <summary>
    /// Left or right of the court; empty on the wire means Unspecified.
    /// </summary>
    [DataContract]
    public enum ActionSide
    {
        [EnumMember(Value = "")]
        Unspecified,
        [EnumMember(Value = "left")]
        Left,
        [EnumMember(Value = "right")]
        Right
    }
}
