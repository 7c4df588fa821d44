/*
 * Maps court areas to the lowercase strings the feed uses, so serializing or reading an ActionArea
 * goes through each EnumMember value rather than the member name.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum ActionArea
    {
        /// <summary>
        /// Unspecified is 0, so a field that is never assigned holds it.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified = 0,

        [EnumMember(Value = "underbasket")]
        UnderBasket = 1,

        [EnumMember(Value = "inthepaint")]
        InThePaint = 2,

        [EnumMember(Value = "insiderightwing")]   // NOT inside-right-wing !!!!!
        InsideRightWing = 3,

        [EnumMember(Value = "insideright")]
        InsideRight = 4,

        [EnumMember(Value = "insidecenter")]
        InsideCenter = 5,

        [EnumMember(Value = "insideleft")]
        InsideLeft = 6,

        [EnumMember(Value = "insideleftwing")]
        InsideLeftWing = 7,

        [EnumMember(Value = "outsiderightwing")]
        OutsideRightWing = 8,

        [EnumMember(Value = "outsideright")]
        OutsideRight = 9,

        [EnumMember(Value = "outsidecenter")]
        OutsideCenter = 10,

        [EnumMember(Value = "outsideleft")]
        OutsideLeft = 11,

        [EnumMember(Value = "outsideleftwing")]
        OutsideLeftWing = 12,

        /// <summary>
        /// BackCourt has the highest number, 13; the explicit numbers keep each member's integer
        /// fixed even if members are reordered.
        /// </summary>
        [EnumMember(Value = "backcourt")]
        BackCourt = 13
    }
}
