/*
 * Steps of one set's lifecycle, numbered 0 to 3 in the order listed.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Gameset;

[DataContract]
public enum GamesetState
{
    [EnumMember(Value = "initialized")]
    Initialized = 0,
    [EnumMember(Value = "started")]
    Started = 1,
    [EnumMember(Value = "confirmed")]
    Confirmed = 2,
    [EnumMember(Value = "ended")]
    Ended = 3
}
