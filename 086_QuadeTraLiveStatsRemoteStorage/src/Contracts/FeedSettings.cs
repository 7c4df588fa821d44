using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteStorage.Contracts;

/// <summary>
/// Feed settings.
/// </summary>
[DataContract]
public sealed class FeedSettings
{
	/// <summary>
	/// Indicates whether subscribers should connect to this feed.
	/// </summary>
	[DataMember(Name = "isEnabled", IsRequired = true)]
	public bool IsEnabled { get; init; }

	/// <summary>
	/// Subscriber type.
	/// </summary>
	[DataMember(Name = "type", IsRequired = true)]
	public FeedType Type { get; init; }

	/// <summary>
	/// Feed schema.
	/// </summary>
	[DataMember(Name = "schema", IsRequired = true)]
	public FeedSchema Schema { get; init; }

	/// <summary>
	/// List of feed sources.
	/// </summary>
	[DataMember(Name = "sources", IsRequired = true)]
	public List<FeedSource> Sources { get; init; } = new();
}
