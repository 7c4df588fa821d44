/*
 * Clock source choices; new members need EnumMember to be data-contract serialized.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage;

[DataContract]
public enum ClockType
{
    [EnumMember]
    Manual,
    [EnumMember]
    Local,
    [EnumMember]
    Cloud
}
