/*
 * Maps enrollment years to upper-case strings. There is no unset member, so the default value is
 * Freshman.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

[DataContract]
public enum PlayerEnrollmentYear
{
    [EnumMember(Value = "FRESHMAN")]
    Freshman,
    [EnumMember(Value = "SOPHOMORE")]
    Sophomore,
    [EnumMember(Value = "JUNIOR")]
    Junior,
    [EnumMember(Value = "SENIOR")]
    Senior
}
