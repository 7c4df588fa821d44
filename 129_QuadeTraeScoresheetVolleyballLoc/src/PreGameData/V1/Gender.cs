/*
 * Competition gender categories, stored as the uppercase strings MALE, FEMALE and MIXED.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V1;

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
