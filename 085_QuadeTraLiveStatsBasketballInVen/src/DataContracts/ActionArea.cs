/*
 * Court areas where an action can take place, each serialized as its lowercase EnumMember text
 * rather than its member name. Unspecified is declared first, so it is the enum's default value.
 * The inside and outside areas each split into right wing, right, center, left and left wing;
 * under-basket, paint and backcourt areas complete the set.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    public enum ActionArea
    {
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
