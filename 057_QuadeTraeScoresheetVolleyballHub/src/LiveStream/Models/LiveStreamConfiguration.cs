/*
 * Data contract returned by LiveStreamHub.GetConfiguration; port is serialized as a required
 * member and url as an optional one.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.LiveStream.Models
{
	[DataContract]
	public class LiveStreamConfiguration
	{
		[DataMember(Name = "port", IsRequired = true)]
		public int Port { get; set; }

		[DataMember(Name = "url")]
		public string Url { get; set; }
	}
}
