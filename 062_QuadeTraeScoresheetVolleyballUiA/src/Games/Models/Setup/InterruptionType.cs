/*
 * Causes of a game interruption; NotifyGameInterrupted takes this as nullable, so callers may
 * report an interruption without any of these values.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

[DataContract]
public enum InterruptionType
{
	[EnumMember(Value = "equipment")]
	Equipment,
	
	[EnumMember(Value = "venue")]
	Venue,
	
	[EnumMember(Value = "weather")]
	Weather,
	
	[EnumMember(Value = "spectator")]
	Spectator,
	
	[EnumMember(Value = "medical")]
	Medical,
}
