/*
 * Data contract passed with hub calls: a required UTC timestamp and an optional correlation id.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs;

[DataContract]
public class RequestMetadata
{
	[DataMember(Name = "correlationId", IsRequired = false)]
	public Guid CorrelationId { get; set; }

	[DataMember(Name = "timeStampUtc", IsRequired = true)]
	public DateTime TimeStampUtc { get; set; }
}
