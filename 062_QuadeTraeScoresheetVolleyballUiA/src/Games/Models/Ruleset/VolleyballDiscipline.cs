/*
 * The volleyball discipline a ruleset applies to, serialized as a lowercase string.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;

[DataContract]
public enum VolleyballDiscipline
{
	[EnumMember(Value = "beach")]
	Beach,
	
	[EnumMember(Value = "snow")]
	Snow,
	
	[EnumMember(Value = "indoor")]
	Indoor,
}
