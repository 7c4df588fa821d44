using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteStorage.Contracts;

/// <summary>
/// Represents statistician data, including lists of statisticians and their identities.
/// </summary>
[DataContract]
public sealed record StatisticianData
{
	/// <summary>
	/// List of statisticians.
	/// </summary>
	[DataMember(Name = "statisticians", IsRequired = false)]
	public Statistician[] Statisticians { get; init; } = [];

	/// <summary>
	/// List of statistician identities.
	/// </summary>
	[DataMember(Name = "statisticianIdentities", IsRequired = false)]
	public StatisticianIdentity[] StatisticianIdentities { get; init; } = [];
}
