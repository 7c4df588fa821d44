/*
 * Declares the callbacks a hub pushes to clients, one for publisher connection state and one for
 * publish progress, plus the progress payload.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.LiveStream
{
	public interface ILiveStreamHubClient
	{
		void OnLiveStreamPublisherConnectionStatusChanged(ConnectionState connectionState);
		void OnLiveStreamPublishProgressChanged(ProgressState liveStreamProgress);
	}

	[DataContract]
	public class ProgressState
	{
		/// <summary>
		/// IsRequired on every member makes data contract deserialization fail if any of these keys
		/// is missing.
		/// </summary>
		[DataMember(Name = "fixtureId", IsRequired = true)]
		public string FixtureId { get; set; }

		[DataMember(Name = "isSubmitPostGameEditsInProgress", IsRequired = true)]
		public bool IsSubmitPostGameEditsInProgress { get; set; }

		[DataMember(Name = "lastMessageId", IsRequired = true)]
		public int LastMessageId { get; set; }

		[DataMember(Name = "lastAcknowledgedMessageId", IsRequired = true)]
		public int LastAcknowledgedMessageId { get; set; }
	}
}
