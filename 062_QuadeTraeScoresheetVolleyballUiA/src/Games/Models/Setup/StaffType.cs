using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

/// <summary>
/// Coach is currently the only staff type.
/// </summary>
[DataContract]
public enum StaffType
{
	/// <summary>
	/// The role of a coach whose role is dedicated to main coaching
	/// </summary>
	[EnumMember(Value = "coach")]
	Coach,
}
