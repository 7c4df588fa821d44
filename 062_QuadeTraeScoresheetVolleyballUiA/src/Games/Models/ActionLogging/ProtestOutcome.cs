/*
 * Outcomes a protest can end in, each given a camel-case EnumMember string for serialization.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

public enum ProtestOutcome
{
	[EnumMember(Value = "resume")] Resume,
	
	[EnumMember(Value = "replayRally")] ReplayRally,
	
	[EnumMember(Value = "reverseDecision")] ReverseDecision,
}
