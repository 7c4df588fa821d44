/*
 * Compass directions used in setup, ordered clockwise from north, so their underlying values run 0
 * to 3.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

[DataContract]
public enum CardinalDirection
{
    [EnumMember(Value = "north")] North,
    
    [EnumMember(Value = "east")] East,
    
    [EnumMember(Value = "south")] South,

    [EnumMember(Value = "west")] West,
}
