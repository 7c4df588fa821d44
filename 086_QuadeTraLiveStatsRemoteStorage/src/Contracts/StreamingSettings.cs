using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteStorage.Contracts;

/// <summary>
/// Streaming settings
/// </summary>
[DataContract]
public sealed class StreamingSettings
{
	/// <summary>
	/// Feed details for a player or tablet subscriber
	/// </summary>
	[DataMember(Name = "subscribersSettings", IsRequired = false)]
	public FeedSettings[] SubscribersSettings { get; init; } = Array.Empty<FeedSettings>();

	/// <summary>
	/// Feed details for the publisher
	/// </summary>
	[DataMember(Name = "publisherSettings", IsRequired = false)]
	public FeedSettings[] PublisherSettings { get; init; } = Array.Empty<FeedSettings>();
}
