/*
 * Positions a player can be listed in; Universal comes first and so is the value 0. The strings
 * are all lowercase, such as outsidehitter.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

[DataContract]
public enum PlayingPosition
{
	[EnumMember(Value = "universal")]
	Universal,

	[EnumMember(Value = "libero")] 
	Libero,
	[EnumMember(Value = "outsidehitter")]
	OutsideHitter,
	[EnumMember(Value = "opposite")] 
	Opposite,
	[EnumMember(Value = "middleblocker")] 
	MiddleBlocker,
	[EnumMember(Value = "setter")] 
	Setter
}
