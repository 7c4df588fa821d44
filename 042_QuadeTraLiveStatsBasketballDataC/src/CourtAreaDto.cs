/*
 * Names the court zones a recorded action can be placed in, each serialized under its EnumMember
 * string; Undefined is 0 and so the default when no zone is set.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public enum CourtAreaDto
{
    [EnumMember(Value = "undefined")] Undefined,
    [EnumMember(Value = "underBasket")] UnderBasket,
    [EnumMember(Value = "inThePaint")] InThePaint,
    [EnumMember(Value = "insideRightWing")] InsideRightWing,
    [EnumMember(Value = "insideRight")] InsideRight,
    [EnumMember(Value = "insideCenter")] InsideCenter,
    [EnumMember(Value = "insideLeft")] InsideLeft,
    [EnumMember(Value = "insideLeftWing")] InsideLeftWing,
    [EnumMember(Value = "outsideRightWing")] OutsideRightWing,
    [EnumMember(Value = "outsideRight")] OutsideRight,
    [EnumMember(Value = "outsideCenter")] OutsideCenter,
    [EnumMember(Value = "outsideLeft")] OutsideLeft,
    [EnumMember(Value = "outsideLeftWing")] OutsideLeftWing,
    /// <summary>
    /// BackCourt is 13 here and shares the string "backCourt" with ActionSubtypeDto.BackCourt,
    /// which is 11 there, so the two are not interchangeable by number.
    /// </summary>
    [EnumMember(Value = "backCourt")] BackCourt,
}
