/*
 * Court-area codes for an action. Each EnumMember Value is the wire text for serializers that
 * honour it, so editing a Value changes the data exchanged while renaming a member does not.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public enum ActionArea
    {
        /// <summary>
        /// This is the first member, so it has underlying value 0. It is what default(ActionArea)
        /// and any unassigned field of this type hold.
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
        BackCourt,
    }
}
