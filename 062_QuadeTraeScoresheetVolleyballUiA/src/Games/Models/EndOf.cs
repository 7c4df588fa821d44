/*
 * Whether an end applies to a gameset or to the whole match.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;

[DataContract]
public enum EndOf
{
    [EnumMember(Value = "gameset")]
    Gameset,

    [EnumMember(Value = "match")]
    Match
}
