/*
 * Serializable listener state sent to clients: the last and current port numbers, and whether the
 * listener is listening, reconnecting or has attempted to start.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.TvFeed
{
	[DataContract]
	public class TvFeedListenerViewModel
	{
		[DataMember(IsRequired = true, Name = "lastPortNumber")]
		public int LastPortNumber { get; set; }

		[DataMember(IsRequired = true, Name = "listening")]
		public bool Listening { get; set; }

		[DataMember(IsRequired = true, Name = "reconnecting")]
		public bool Reconnecting { get; set; }

		[DataMember(IsRequired = true, Name = "currentPortNumber")]
		public int CurrentPortNumber { get; set; }

		[DataMember(IsRequired = true, Name = "startAttempted")]
		public bool StartAttempted { get; set; }
	}
}
