/*
 * Client callback receiving the current UTC time as a string.
 */
namespace QuadeTra.LiveStats.Hubs.Synchronization;

public interface ISynchronizationHubClient
{
    Task OnDateTimeUtcNowUpdated(string dateTimeUtcNow);
}
