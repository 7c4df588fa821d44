using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;

/// <summary>
/// Serialized as "international" or "altavan".
/// </summary>
[DataContract]
public enum VolleyballLeague
{
	[EnumMember(Value = "international")]
	International,
	
	[EnumMember(Value = "altavan")]
	Altavan,
}
