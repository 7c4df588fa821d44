using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup.Models
{
	/// <summary>
	/// None is the default; Roof and Night sit among the weather values.
	/// </summary>
	public enum WeatherCondition
	{
		[EnumMember]
		None,
		[EnumMember]
		Normal,
		[EnumMember]
		Sun,
		[EnumMember]
		Clouds,
		[EnumMember]
		Rain,
		[EnumMember]
		Snow,
		[EnumMember]
		Fog,
		[EnumMember]
		Roof,
		[EnumMember]
		Night,
		[EnumMember]
		Wind,
		[EnumMember]
		PartlyCloudy
	}
}
