namespace QuadeTra.LiveStats.Hubs.Synchronization;

/// <summary>
/// Server-side counterpart of ISynchronizationHubClient: pushes the synchronized time to the clients.
/// </summary>
public interface ISynchronizationHubClientNotifier
{
}
