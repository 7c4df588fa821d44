/*
 * Which shirt set a team wears, serialized by name; Unknown is 0 and so the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;

[DataContract]
public enum ShirtSet
{
    [EnumMember]
    Unknown,

    [EnumMember]
    Home,

    [EnumMember]
    Away
}
