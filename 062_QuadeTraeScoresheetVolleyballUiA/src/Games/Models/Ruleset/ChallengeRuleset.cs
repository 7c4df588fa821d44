/*
 * Challenge options of a ruleset: whether challenges exist, how many each team may request, when a
 * request counts as used, and whether counts restart every set.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;

[DataContract]
public class ChallengeRuleset
{
	[DataMember(Name = "isEnabled")]
	public bool IsEnabled { get; set; }
	
	[DataMember(Name = "maxRequestsPerTeam")]
	public int MaxRequestsPerTeam { get; set; }
	
	[DataMember(Name = "isConsumedIfSuccessful")]
	public bool IsConsumedIfSuccessful { get; set; }
	
	[DataMember(Name = "isConsumedIfPictureUnavailable")]
	public bool IsConsumedIfPictureUnavailable { get; set; }
	
	[DataMember(Name = "isResetForEachSet")]
	public bool IsResetForEachSet { get; set; }
}
