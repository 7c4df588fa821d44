/*
 * Declares the two callbacks pushed to live stream clients: publisher connection state changes and
 * publish progress updates, both sent by LiveStreamHubBroadcaster.
 */
using System.Threading.Tasks;
using QuadeTra.LiveStats.Hubs.LiveStream.Models;
using ConnectionState = QuadeTra.LiveStats.Hubs.LiveStream.Models.LiveStreamConnectionState;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.LiveStream
{
	public interface ILiveStreamHubClient
	{
		Task OnLiveStreamPublisherConnectionStatusChanged(ConnectionState connectionState);
		
		Task OnLiveStreamPublishProgressChanged(ProgressState liveStreamProgress);
	}
}
