/*
 * Home or away advantage, serialized by name, with Unknown as 0 and so the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public enum TeamAdvantage
{
    [EnumMember]
    Unknown,

    [EnumMember]
    Home,

    [EnumMember]
    Away
}
