/*
 * Holds per-fixture sequence numbers for published and registered events, serialized under
 * camel-case names.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.RemoteStorage
{
	[DataContract]
	public class RemoteStoreProgress
	{
		/// <summary>
		/// These members are optional, so a missing key leaves null or 0.
		/// </summary>
		[DataMember(Name = "fixtureId")]
		public string FixtureId { get; set; }

		[DataMember(Name = "lastPublishedEventSequenceNo")]
		public int LastPublishedEventSequenceNo { get; set; }

		[DataMember(Name = "lastRegisteredEventSequenceNo")]
		public int LastRegisteredEventSequenceNo { get; set; }
	}
}
