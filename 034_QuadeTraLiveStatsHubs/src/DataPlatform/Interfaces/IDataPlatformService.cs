namespace QuadeTra.LiveStats.Hubs.DataPlatform.Interfaces;

/// <summary>
/// Forwards the data platform subscriber status and progress to the hub clients.
/// </summary>
public interface IDataPlatformService
{
}
