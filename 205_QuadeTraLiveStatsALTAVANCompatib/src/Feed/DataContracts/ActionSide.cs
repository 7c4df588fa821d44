using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Describe the side of the offensive court in which a shot happens.
    /// </summary>
    [DataContract]
    public enum ActionSide
    {
        /// <summary>
        /// The empty wire value is also the enum default, so a shot with no reported side reads as
        /// Unspecified rather than Left.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        /// <summary>
        /// The wire strings are lowercase and must match the feed exactly, since DataContract enum
        /// parsing is case-sensitive.
        /// </summary>
        [EnumMember(Value = "left")]
        Left,

        [EnumMember(Value = "right")]
        Right,
    }
}
