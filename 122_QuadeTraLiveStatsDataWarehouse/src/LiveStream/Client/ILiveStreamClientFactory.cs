namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;

/// <summary>
/// Live Stream Client factory interface
/// </summary>
public interface ILiveStreamClientFactory
{
    /// <summary>
    /// Binds a client for one fixture to an existing connection.
    /// </summary>
    ILiveStreamClient CreateClient(ILiveStreamConnection connection, string fixtureId);
}
