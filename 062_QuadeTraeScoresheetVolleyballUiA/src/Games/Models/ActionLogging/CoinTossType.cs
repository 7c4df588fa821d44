/*
 * Marks when a coin toss happens in a game, serialized by the EnumMember strings shown.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

[DataContract]
public enum CoinTossType
{
    [EnumMember(Value = "initial")] Initial,
    
    [EnumMember(Value = "midGame")] MidGame,
    
    [EnumMember(Value = "tiebreak")] Tiebreak,
}
