/*
 * Describes the pool a match is played in by name, number and external id.
 * MatchInformationMessage.Update does not change it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;

[DataContract]
public class MatchInformationMessagePool
{
	[DataMember(Name = "poolName")]
	public string PoolName { get; set; }

	[DataMember(Name = "poolNumber")]
	public int PoolNumber { get; set; }

	[DataMember(Name = "externalId")]
	public string ExternalId { get; set; }

	/// <summary>
	/// Both strings start empty so the pool never carries null text when first built.
	/// </summary>
	public MatchInformationMessagePool()
	{
		PoolName = "";
		ExternalId = "";
	}

	/// <summary>
	/// The fields are one number and two immutable strings, so the shallow copy shares nothing that
	/// can change.
	/// </summary>
	public MatchInformationMessagePool Clone()
	{
		return (MatchInformationMessagePool)MemberwiseClone();
	}
}
