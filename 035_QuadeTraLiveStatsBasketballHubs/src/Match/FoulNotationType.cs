/*
 * Lists foul notation categories with camel-case wire strings. Unknown is the value 0 and so the
 * default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

[DataContract]
public enum FoulNotationType
{
    [EnumMember(Value = "unknown")]
    Unknown,

    [EnumMember(Value = "personal")]
    Personal,

    [EnumMember(Value = "technical")]
    Technical,

    [EnumMember(Value = "unsportsmanlike")]
    Unsportsmanlike,

    [EnumMember(Value = "disqualifying")]
    Disqualifying,

    [EnumMember(Value = "bench")]
    Bench,

    [EnumMember(Value = "coach")]
    Coach,

    [EnumMember(Value = "gameDisqualification")]
    GameDisqualification,

    [EnumMember(Value = "fighting")]
    Fighting,

    [EnumMember(Value = "disruptive")]
    Disruptive,

    [EnumMember(Value = "flagrant")]
    Flagrant,

    /// <summary>
    /// BenchDisqualifying is the twelfth member, with the value 11. Appending after it keeps the
    /// earlier values stable.
    /// </summary>
    [EnumMember(Value = "benchDisqualifying")]
    BenchDisqualifying,
}
