/*
 * What a reliability message rates, serialized as lowercase names.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteData.Contracts.Reliability;

[DataContract]
public enum ReliabilityType
{
    [EnumMember(Value = "score")]
    Score,

    [EnumMember(Value = "clock")]
    Clock
}
