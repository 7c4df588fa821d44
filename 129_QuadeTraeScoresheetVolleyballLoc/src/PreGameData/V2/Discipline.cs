/*
 * V2 disciplines, with the same three values and stored strings as V1.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;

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
