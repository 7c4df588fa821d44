/*
 * Gameset lifecycle. No numbers are given, so the values follow declaration order, 0 to 3.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;

[DataContract]
public enum GamesetState
{
    [EnumMember(Value = "initialized")]
    Initialized,
    [EnumMember(Value = "started")]
    Started,
    [EnumMember(Value = "confirmed")]
    Confirmed,
    [EnumMember(Value = "ended")]
    Ended
}
