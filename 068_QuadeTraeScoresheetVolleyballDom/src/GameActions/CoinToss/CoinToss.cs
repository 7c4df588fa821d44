/*
 * Enums for a coin toss: the choice the winner makes and the toss's place in the match.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.CoinToss;

[DataContract]
public enum CoinTossOption
{
    [EnumMember(Value = "serve")]
    Serve = 0,
    [EnumMember(Value = "receive")]
    Receive = 1,
    [EnumMember(Value = "leftSide")]
    LeftSide = 2,
    [EnumMember(Value = "rightSide")]
    RightSide = 3
}

/// <summary>
/// Matches the choices in CoinTossConfiguration.
/// </summary>
[DataContract]
public enum CoinTossType
{
    [EnumMember(Value = "initial")]
    Initial = 0,
    [EnumMember(Value = "midGame")]
    MidGame = 1,
    [EnumMember(Value = "tiebreak")]
    Tiebreak = 2
}
