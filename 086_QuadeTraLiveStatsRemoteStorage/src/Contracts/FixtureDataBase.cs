using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteStorage.Contracts;

/// <summary>
/// Data about the fixture.
/// </summary>
[DataContract]
public class FixtureDataBase
{
	/// <summary>
	/// Version of the application that uploaded the feed.
	/// </summary>
	[DataMember(Name = "applicationVersion", IsRequired = false)]
	public string ApplicationVersion { get; set; } = null!;

	/// <summary>
	/// Fixture's streaming settings
	/// </summary>
	[DataMember(Name = "streamingSettings", IsRequired = false)]
	public StreamingSettings StreamingSettings { get; set; } = null!;

	/// <summary>
	/// Active prematch provider used for this fixture's match.
	/// </summary>
	[DataMember(Name = "prematchProvider", IsRequired = false)]
	public PrematchProvider? PrematchProvider { get; set; }

	/// <summary>
	/// Statistician data
	/// </summary>
	[DataMember(Name = "statisticianData", IsRequired = false)]
	public StatisticianData StatisticianData { get; set; } = null!;
}
