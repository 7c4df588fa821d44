using QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts.PreMatchTests;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients;

/// <summary>
/// Defines a service to get live stream connection status. 
/// </summary>
public interface ILiveStreamHealthCheckClient
{
    /// <summary>
    /// Returns the status of the live stream e.g. Pass, Fail.
    /// </summary>
    LiveStreamStatus GetLiveStreamStatus();
}
