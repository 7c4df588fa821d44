/*
 * Holds one fixture feed's connection flags for a single direction, and works out the connection
 * window that opens ConnectionTimeBeforeGameStart ahead of the game start.
 */
using QuadeTra.LiveStats.Connection.Models;

namespace QuadeTra.LiveStats.Connection.Services;

public sealed class ConnectionState : IConnectionState
{
    /// <summary>
    /// IsEnabled and IsCovered can only be set from within the assembly. ConnectionStateValue sets
    /// them through its Enable, Disable and SetIsCovered methods.
    /// </summary>
    public bool IsEnabled { get; internal set; }

    public bool IsCovered { get; internal set; }

    public bool IsPostGameEdit { get; }
    
    public bool IsReStreaming { get; }
    
    public bool IsGameTakeover { get; }

    public TimeSpan ConnectionTimeBeforeGameStart { get; }

    public ConnectionState(TimeSpan connectionTimeBeforeGameStart, bool isPostGameEdit, bool isReStreaming, bool isGameTakeover)
    {
        ConnectionTimeBeforeGameStart = connectionTimeBeforeGameStart;
        IsPostGameEdit = isPostGameEdit;
        IsReStreaming = isReStreaming;
        IsGameTakeover = isGameTakeover;
    }

    public bool IsTimeForConnectionStart(DateTime? gameStartTimeUtc, DateTime utcNow)
    {
        // A null start time gives false. With a 30-minute lead and a 12:00 start, 12:00 < 11:30 +
        // 0:30 is false, so the window opens only once utcNow is strictly after 11:30.
        return gameStartTimeUtc.HasValue && gameStartTimeUtc < utcNow + ConnectionTimeBeforeGameStart;
    }

    public DateTime GetConnectionStartTime(DateTime gameStartTimeUtc)
    {
        return gameStartTimeUtc - ConnectionTimeBeforeGameStart;
    }

    public TimeSpan GetRemainingTimeTillConnectionStart(DateTime gameStartTimeUtc, DateTime utcNow)
    {
        // This equals GetConnectionStartTime minus utcNow. It turns negative once the window has
        // opened.
        return gameStartTimeUtc - utcNow - ConnectionTimeBeforeGameStart;
    }
}
