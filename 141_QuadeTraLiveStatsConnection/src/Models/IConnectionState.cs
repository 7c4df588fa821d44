/*
 * Defines the connection kinds and a read-only view of a connection's settings and flags;
 * Publishing has the same underlying value as Publisher. Start and remaining times are worked out
 * from a game start time the caller supplies.
 */
namespace QuadeTra.LiveStats.Connection.Models;

public enum ConnectionType
{
    Publisher,
    Subscriber,

    // The name the connection services use for Publisher.
    Publishing = Publisher
}

public interface IConnectionState
{
    bool IsEnabled { get; }
    bool IsCovered { get; }
    bool IsPostGameEdit { get; }
    bool IsReStreaming { get; }
    bool IsGameTakeover { get; }
    TimeSpan ConnectionTimeBeforeGameStart { get; }
    DateTime GetConnectionStartTime(DateTime gameStartTimeUtc);
    TimeSpan GetRemainingTimeTillConnectionStart(DateTime gameStartTimeUtc, DateTime utcNow);
}
