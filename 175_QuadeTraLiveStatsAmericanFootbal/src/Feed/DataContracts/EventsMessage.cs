/*
 * Data contract for the feed message the MessageType attribute names events; its batch of
 * AmericanFootballEvent objects is read from the events key, and is null if that key is absent.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Feed.DataContracts
{
	[DataContract]
	[MessageType("events")]
	public class EventsMessage : MessageBase
	{
		[DataMember(Name = "events")]
		public AmericanFootballEvent[] Events { get; set; }
	}
}
