/*
 * Ruleset choice of which sets start with a coin toss: every set, or the first set and tiebreak,
 * with or without a mid-game toss.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;

[DataContract]
public enum CoinTossConfiguration
{
	[EnumMember(Value = "onFirstSetAndTiebreakWithMidCoinToss")] OnFirstSetAndTiebreakWithMidCoinToss,
	
	[EnumMember(Value = "onFirstSetAndTiebreakOnly")] OnFirstSetAndTiebreakOnly,
	
	[EnumMember(Value = "onEverySet")] OnEverySet,
}
