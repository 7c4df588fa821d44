/*
 * Maps the two period kinds to upper-case strings. Regular is first and so is the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

[DataContract]
public enum PeriodType
{
    [EnumMember(Value = "REGULAR")]
    Regular,
    [EnumMember(Value = "OVERTIME")]
    Overtime
}
