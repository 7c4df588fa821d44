/*
 * Maps the feed's court area strings onto members for data-contract serialization, which uses the
 * EnumMember values, from underbasket through inside and outside zones to backcourt; Unspecified,
 * as member zero, is the default value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts {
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

        /// <summary>
        /// backcourt is also an ActionSubType value; the same text reads into whichever enum the
        /// receiving member is typed as.
        /// </summary>
        [EnumMember(Value = "backcourt")]
        BackCourt        
    }
}
