using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteStorage.Contracts;

/// <summary>
/// Statistician.
/// </summary>
[DataContract]
public sealed record Statistician
{
	/// <summary>
	/// Identifier
	/// </summary>
	[DataMember(Name = "id", IsRequired = true)]
	public required int Id { get; init; }

	/// <summary>
	/// Role of the statistician
	/// </summary>
	[DataMember(Name = "role", IsRequired = true)]
	public required StatisticianRole Role { get; init; }

	/// <summary>
	/// Name of the statistician
	/// </summary>
	[DataMember(Name = "name", IsRequired = true)]
	public required string Name { get; init; }

	/// <summary>
	/// Surname of the statistician
	/// </summary>
	[DataMember(Name = "surname", IsRequired = true)]
	public required string Surname { get; init; }
}
