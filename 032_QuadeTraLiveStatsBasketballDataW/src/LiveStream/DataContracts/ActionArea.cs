/*
 * Maps the court location of an action to the lowercase strings used in data-contract
 * serialization, so those strings are read and written instead of the member identifiers.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

[DataContract]
public enum ActionArea
{
    /// <summary>
    /// Undefined comes first, so it is the zero value and the default for any field that was never
    /// set.
    /// </summary>
    [EnumMember(Value = "")]
    Undefined,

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
