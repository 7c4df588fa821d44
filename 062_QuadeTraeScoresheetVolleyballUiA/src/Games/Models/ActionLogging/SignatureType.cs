/*
 * Who signs the scoresheet: the two team captains and four officials, each serialized under the
 * camel-case string in its EnumMember attribute.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

[DataContract]
public enum SignatureType
{
	[EnumMember(Value = "teamOneCaptain")] TeamOneCaptain,
	
	[EnumMember(Value = "teamTwoCaptain")] TeamTwoCaptain,
	
	[EnumMember(Value = "referee")] Referee,
	
	[EnumMember(Value = "secondReferee")] SecondReferee,
	
	[EnumMember(Value = "scorer")] Scorer,
	
	[EnumMember(Value = "secondScorer")] SecondScorer,
}
