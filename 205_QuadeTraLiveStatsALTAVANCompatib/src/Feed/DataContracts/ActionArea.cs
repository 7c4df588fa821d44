/*
 * Lists the court areas a play-by-play action can be tagged with. Each member maps to the
 * lowercase string the feed reads and writes, set through its EnumMember value.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    [DataContract]
    public enum ActionArea
    {
        /// <summary>
        /// Unspecified is the first member, value 0, so an action that never sets its area carries
        /// this member and its empty wire string. PlayByPlayAction's area member sets
        /// EmitDefaultValue to false for exactly that default.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,
        [EnumMember(Value = "underbasket")]
        UnderBasket,
        [EnumMember(Value = "inthepaint")]
        InThePaint,
        [EnumMember(Value = "insiderightwing")]
        InsideRightWing,
        [EnumMember(Value = "insideright")]
        InsideRight,
        [EnumMember(Value = "insidecenter")]
        InsideCenter,
        [EnumMember(Value = "insideleft")]
        InsideLeft,
        [EnumMember(Value = "insideleftwing")]
        InsideLeftWing,
        [EnumMember(Value = "outsiderightwing")]
        OutsideRightWing,
        [EnumMember(Value = "outsideright")]
        OutsideRight,
        [EnumMember(Value = "outsidecenter")]
        OutsideCenter,
        [EnumMember(Value = "outsideleft")]
        OutsideLeft,
        [EnumMember(Value = "outsideleftwing")]
        OutsideLeftWing,
        [EnumMember(Value = "backcourt")]
        BackCourt
    }
}
