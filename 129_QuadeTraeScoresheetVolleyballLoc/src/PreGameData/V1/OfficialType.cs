/*
 * Roles an official can hold: two referees, a scorer, an assistant, a challenge official and four
 * line judges, with EnumMember values such as 1st_referee as the stored strings.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V1;

[DataContract]
public enum OfficialType
{
	[EnumMember(Value = "1st_referee")]
	FirstReferee,

	[EnumMember(Value = "2nd_referee")]
	SecondReferee,

	/// <summary>
	/// Score keeper or First Scorer
	/// </summary>
	[EnumMember(Value = "scorer")]
	Scorer,

	[EnumMember(Value = "assistant")]
	Assistant,

	[EnumMember(Value = "challenge")]
	Challenge,

	[EnumMember(Value = "1st_lineJudge")]
	FirstLineJudge,

	[EnumMember(Value = "2nd_lineJudge")]
	SecondLineJudge,

	[EnumMember(Value = "3rd_lineJudge")]
	ThirdLineJudge,

	[EnumMember(Value = "4th_lineJudge")]
	FourthLineJudge
}
