/*
 * Weather condition recorded in setup, with Indoor listed among the outdoor conditions, each
 * serialized by its lowercase string.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

[DataContract]
public enum WeatherDescription
{
	[EnumMember(Value = "sunny")]
	Sunny,

	[EnumMember(Value = "rain")]
	Rain,

	[EnumMember(Value = "snow")]
	Snow,

	[EnumMember(Value = "cloudy")]
	Cloudy,

	[EnumMember(Value = "fog")]
	Fog,

	[EnumMember(Value = "indoor")]
	Indoor
}
