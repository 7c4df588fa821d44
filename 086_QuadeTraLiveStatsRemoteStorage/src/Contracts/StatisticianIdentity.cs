using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteStorage.Contracts;

/// <summary>
/// Statistician Identity
/// </summary>
[DataContract]
public sealed class StatisticianIdentity
{
	/// <summary>
	/// Identifier
	/// </summary>
	[DataMember(Name = "id", IsRequired = true)]
	public required string Id { get; init; }

	/// <summary>
	/// Authentication type of the statistician
	/// </summary>
	[DataMember(Name = "authType", IsRequired = true)]
	public required AuthenticationType? AuthType { get; init; }
}
