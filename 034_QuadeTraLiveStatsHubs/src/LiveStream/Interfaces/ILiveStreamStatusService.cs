namespace QuadeTra.LiveStats.Hubs.LiveStream.Interfaces;

/// <summary>
/// Notifies UI about changes to the LiveStream; resolving it starts the notifications.
/// </summary>
public interface ILiveStreamStatusService
{
}
