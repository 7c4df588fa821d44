/*
 * Throw position within its set; the implicit codes 0 to 5 make Throw1Of1 the default value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;

[DataContract]
public enum FreeThrowSubtype
{
    [EnumMember]
    Throw1Of1,

    [EnumMember]
    Throw1Of2,

    [EnumMember]
    Throw1Of3,

    [EnumMember]
    Throw2Of2,

    [EnumMember]
    Throw2Of3,

    [EnumMember]
    Throw3Of3,
}
