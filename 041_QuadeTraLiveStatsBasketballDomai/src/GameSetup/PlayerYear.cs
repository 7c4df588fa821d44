/*
 * A player's school year, serialized by member name; NotSpecified is 0 and so the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;

[DataContract]
public enum PlayerYear
{
    [EnumMember]
    NotSpecified,

    [EnumMember]
    Freshman,

    [EnumMember]
    Sophomore,

    [EnumMember]
    Junior,
    
    [EnumMember]
    Senior
}
