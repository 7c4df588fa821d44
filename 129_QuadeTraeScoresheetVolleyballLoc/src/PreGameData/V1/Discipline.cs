/*
 * V1 sport disciplines; EnumMember values give the lowercase string stored for each.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V1;

[DataContract]
public enum Discipline
{
	[EnumMember(Value = "beach")]
	Beach,

	[EnumMember(Value = "snow")]
	Snow,

	[EnumMember(Value = "indoor")]
	Indoor
}
