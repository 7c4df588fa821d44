/*
 * Translates core game lifecycle values into the hub's own model types. The state and kind
 * switches either map enum values one to one or fold several core values into one hub value. The
 * two record mappings copy fields, and the open-status mapping reuses the status mapping for both
 * its local and its remote part.
 */
using System;
using QuadeTra.LiveStats.GameLifecycle.Models;
using QuadeTra.LiveStats.Hubs.Game.Models;
using CoreGameKind = QuadeTra.LiveStats.Models.GameKind;
using CoreGameState = QuadeTra.LiveStats.Models.GameState;

namespace QuadeTra.LiveStats.Hubs.Game.Extensions;

public static class GameExtensions
{
    /// <summary>
    /// Several core states fold together. Setup reads as NotStarted, PreGame as SetupCompleted,
    /// InGame as InProgress, the three Final values as Completed, and Cancelled as Abandoned. Any
    /// value not listed, such as an undefined cast integer, throws ArgumentOutOfRangeException.
    /// </summary>
    public static GameState ToHubModel(this CoreGameState value) => value switch
    {
        CoreGameState.NotStarted => GameState.NotStarted,
        CoreGameState.SetupCompleted => GameState.SetupCompleted,
        CoreGameState.InProgress => GameState.InProgress,
        CoreGameState.Finished => GameState.Finished,
        CoreGameState.Completed => GameState.Completed,
        CoreGameState.Abandoned => GameState.Abandoned,
        CoreGameState.EndedEarly => GameState.EndedEarly,
        CoreGameState.Setup => GameState.NotStarted,
        CoreGameState.PreGame => GameState.SetupCompleted,
        CoreGameState.InGame => GameState.InProgress,
        CoreGameState.Finalized or CoreGameState.FinalLocked or CoreGameState.FinalDeparted => GameState.Completed,
        CoreGameState.Cancelled => GameState.Abandoned,
        _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
    };

    public static GameKind ToHubModel(this CoreGameKind value) => value switch
    {
        CoreGameKind.Manual => GameKind.Manual,
        CoreGameKind.Remote => GameKind.Remote,
        _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
    };

    public static GameOpenStatus ToHubModel(this GameOpenStatusResult value)
        => new()
        {
            FixtureId = value.FixtureId,
            LocalStatus = value.LocalStatus.ToHubModel(),
            RemoteStatus = value.RemoteStatus.ToHubModel(),
            IsGameTakeoverAvailable = value.IsGameTakeoverAvailable
        };

    public static GameStatus ToHubModel(this GameStatusResult value)
        => new()
        {
            IsFinalized = value.IsFinalized,
            Exists = value.Exists,
            LastUpdatedTimeUtc = value.LastUpdatedTimeUtc,
        };
}
