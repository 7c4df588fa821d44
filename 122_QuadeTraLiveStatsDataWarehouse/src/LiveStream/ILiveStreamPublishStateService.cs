using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream;

/// <summary>
/// Service which exposes events raised whenever Live Stream publishing is started or stopped.
/// </summary>
public interface ILiveStreamPublishStateService
{
    /// <summary>
    /// Raised whenever data publishing starts.
    /// </summary>
    event EventHandler<LiveStreamPublishStateEventArgs> LiveStreamPublishStarted;

    /// <summary>
    /// Raised whenever data publishing gets stopped due to any reason.
    /// </summary>
    event EventHandler<LiveStreamPublishStateEventArgs> LiveStreamPublishStopped;
}
