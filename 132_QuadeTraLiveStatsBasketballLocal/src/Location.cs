/*
 * Side values; Undefined comes first, so it is the zero default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage;

[DataContract]
public enum Location
{
    [EnumMember]
    Undefined,
    [EnumMember]
    Left,
    [EnumMember]
    Right
}
