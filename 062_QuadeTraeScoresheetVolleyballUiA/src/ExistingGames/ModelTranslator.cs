using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.LocalStorage;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.ExistingGames.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Hubs.Game.Models;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using GameState = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.GameState;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.ExistingGames;

/// <summary>
/// Maps stored local games onto the saved-games list model, one row per stored game.
/// </summary>
public static class ModelTranslator
{
    /// <summary>
    /// Lazy projection: each game is translated only when the result is enumerated, so mapping
    /// errors surface at enumeration.
    /// </summary>
    public static IEnumerable<ExistingGame> Translate(this IEnumerable<LocalGame> localGames)
    {
        return localGames.Select(Translate);
    }

    private static ExistingGame Translate(LocalGame localGame)
    {
        // Sport data may be missing, which is why Court is read through a null-conditional.
        var localGameData = localGame.GetSportData<GameData>();

        // The return value is ignored; when no state can be read, the out value is the enum
        // default.
        localGame.TryGetGameState(out LocalStorage.GameState localStorageGameState);

        return new ExistingGame
        {
            FixtureId = localGame.FixtureId,
            CompetitionName = localGame.CompetitionName,
            LastUpdatedOn = localGame.LastUpdatedAtUtc,
            ScheduledDate = localGame.ScheduledDate.ToUtcKind(),
            Court = localGameData?.Court,
            TeamOne = localGame.TeamOneName,
            TeamTwo = localGame.TeamTwoName,
            GameState = Translate(localStorageGameState),
            GameKind = Translate(localGame.GameKind),
            ApplicationVersion = localGame.ApplicationVersion
        };
    }

    /// <summary>
    /// Any storage state added later has no match here and throws, failing the whole list
    /// enumeration.
    /// </summary>
    private static GameState Translate(LocalStorage.GameState localStorageGameState)
    {
        return localStorageGameState switch
        {
            LocalStorage.GameState.NotStarted => GameState.NotStarted,
            LocalStorage.GameState.SetupCompleted => GameState.SetupCompleted,
            LocalStorage.GameState.InProgress => GameState.InProgress,
            LocalStorage.GameState.Finished => GameState.Finished,
            LocalStorage.GameState.Finalized => GameState.Finalized,
            _ => throw new ArgumentOutOfRangeException(nameof(localStorageGameState), localStorageGameState, null)
        };
    }
    
    /// <summary>
    /// Only Official and Training are mapped; any other kind throws ArgumentOutOfRangeException.
    /// </summary>
    private static GameKind Translate(LiveStats.Models.GameKind gameKind)
    {
        return gameKind switch
        {
            LiveStats.Models.GameKind.Official => GameKind.Official,
            LiveStats.Models.GameKind.Training => GameKind.Training,
            _ => throw new ArgumentOutOfRangeException(nameof(gameKind), gameKind, null)
        };
    }
}
