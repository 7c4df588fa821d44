/*
 * Feed message kinds; Events carries the EnumMember value ev.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Feed.DataContracts
{
	[DataContract]
	public enum MessageType
	{
		[EnumMember(Value = "ev")]
		Events
	}
}
