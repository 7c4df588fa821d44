using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    /// <summary>
    /// Describes the side of the action.
    /// </summary>
    [DataContract]
    public enum ActionSide
    {
        /// <summary>
        /// Unspecified side.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        /// <summary>
        /// Serialised as lowercase "left" and "right"; an empty string means Unspecified.
        /// </summary>
        [EnumMember(Value = "left")]
        Left,

        [EnumMember(Value = "right")]
        Right
    }
}
