/*
 * Converts locally stored games into the ExistingGame model shown in the UI. The public extension
 * maps a sequence lazily, and private overloads translate one game, its state and its kind. Any
 * state or kind without a mapping throws ArgumentOutOfRangeException.
 */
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
using LocalGame = QuadeTra.LiveStats.LocalStorage.LocalGames.LocalGame;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.ExistingGames;

public static class ModelTranslator
{
    /// <summary>
    /// Select is deferred, so the translation, and any exception from an unmapped state or kind,
    /// happens only when the result is enumerated.
    /// </summary>
    public static IEnumerable<ExistingGame> Translate(this IEnumerable<LocalGame> localGames)
    {
        return localGames.Select(Translate);
    }

    private static ExistingGame Translate(LocalGame localGame)
    {
        // The sport data may be absent. In that case localGameData is null and Court becomes null
        // through the null-conditional access.
        var localGameData = localGame.GetSportData<GameData>();


        // IsGameSupported is not set here, so it stays false in the result.
        return new ExistingGame
        {
            FixtureId = localGame.FixtureId,
            CompetitionName = localGame.CompetitionName,
            LastUpdatedOn = localGame.LastUpdatedAtUtc,
            ScheduledDate = localGame.ScheduledDate.ToUtcKind(),
            Court = localGameData?.Court,
            TeamOne = localGame.TeamOneName,
            TeamTwo = localGame.TeamTwoName,
            GameState = Translate(localGame.GameState),
            GameKind = Translate(localGame.GameKind),
            ApplicationVersion = localGame.ApplicationVersion
        };
    }

    private static GameState Translate(LiveStats.Models.GameState localStorageGameState)
    {
        // The five storage states map one-to-one by name. Any other value throws, for example a
        // value cast from an out-of-range integer.
        return localStorageGameState switch
        {
            LiveStats.Models.GameState.NotStarted => GameState.NotStarted,
            LiveStats.Models.GameState.SetupCompleted => GameState.SetupCompleted,
            LiveStats.Models.GameState.InProgress => GameState.InProgress,
            LiveStats.Models.GameState.Finished => GameState.Finished,
            LiveStats.Models.GameState.Finalized => GameState.Finalized,
            _ => throw new ArgumentOutOfRangeException(nameof(localStorageGameState), localStorageGameState, null)
        };
    }
    
    /// <summary>
    /// Only Remote and Manual are mapped; any other kind throws ArgumentOutOfRangeException.
    /// </summary>
    private static GameKind Translate(LiveStats.Models.GameKind gameKind)
    {
        return gameKind switch
        {
            LiveStats.Models.GameKind.Remote => GameKind.Remote,
            LiveStats.Models.GameKind.Manual => GameKind.Manual,
            _ => throw new ArgumentOutOfRangeException(nameof(gameKind), gameKind, null)
        };
    }
}
