using System;
using QuadeTra.LiveStats.GameLifecycle.Models.Arguments;

namespace QuadeTra.LiveStats.GameLifecycle.Remote;

/// <summary>
/// Used for broad tracking of events and should not be used for direct control of a game's lifecycle
/// </summary>
public interface IGameLifecycleRemoteTracker
{
    /// <summary>
    /// Event raised when a game is taken over
    /// </summary>
    event EventHandler<GameEventArgs>? GameTakenOver;
}
