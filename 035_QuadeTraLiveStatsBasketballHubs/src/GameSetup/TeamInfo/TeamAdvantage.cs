/*
 * Lists Unknown, Home and Away. Because EnumMember has no Value here, each member is serialized
 * under its own name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;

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
