/*
 * V2 gender categories, matching V1 values and uppercase stored strings exactly.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;

[DataContract]
public enum Gender
{
	[EnumMember(Value = "MALE")]
	Male,

	[EnumMember(Value = "FEMALE")]
	Female,

	[EnumMember(Value = "MIXED")]
	Mixed
}
