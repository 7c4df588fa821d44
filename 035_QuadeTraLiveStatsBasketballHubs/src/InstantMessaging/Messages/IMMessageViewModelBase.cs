/*
 * Fields shared by question and answer view models: correlation and message ids, sender name,
 * timestamp and fixture id, serialized under camel-case names.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.InstantMessaging.Messages
{
	[DataContract]
	public abstract class IMMessageViewModelBase
	{
		[DataMember(Name = "correlationId")] public Guid CorrelationId { get; set; }
		[DataMember(Name = "messageId")] public Guid MessageId { get; set; }
		[DataMember(Name = "senderName")] public string SenderName { get; set; }
		[DataMember(Name = "timestamp")] public DateTime Timestamp { get; set; }
		[DataMember(Name = "fixtureId")] public int FixtureId { get; set; }
	}
}
