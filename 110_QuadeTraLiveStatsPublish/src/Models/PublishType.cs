/*
 * The kinds of publish output; each member gets its own state and scheduler.
 */
namespace QuadeTra.LiveStats.Publish.Models;

public enum PublishType
{
    RemoteDataPublisher,
    Heartbeat,
    RemoteDataStore,
    StatsEngine,
    LiveStream
}
