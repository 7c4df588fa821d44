/*
 * Maps the side of an action to "left" or "right", with Unspecified as the zero default.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum ActionSide
    {
        [EnumMember(Value="blank")]
        Unspecified = 0,

        [EnumMember(Value = "left")]
        Left = 1,

        [EnumMember(Value = "right")]
        Right = 2,
    }
}
