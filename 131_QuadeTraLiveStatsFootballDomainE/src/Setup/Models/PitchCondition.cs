/*
 * Pitch states as a serializable data contract enum; None, being first, is the default when unset.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup.Models
{
	[DataContract]
	public enum PitchCondition
	{
		[EnumMember]
		None,
		[EnumMember]
		Regular,
		[EnumMember]
		Excellent,
		[EnumMember]
		WetFast,
		[EnumMember]
		WetSlow,
		[EnumMember]
		Frozen,
		[EnumMember]
		Bad,
		[EnumMember]
		Artificial
	}
}
