/*
 * Null-tolerant checks and one mutator for LocalGame. Each check returns false for a null game and
 * carries a nullability attribute, so the compiler treats the game as non-null in the branch that
 * proves it exists. SetStatisticianIdentity creates StatisticianData when it is missing and then
 * sets the identity list.
 */
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.LocalStorage.LocalGames.Extensions;

public static class LocalGameExtensions
{
    /// <summary>
    /// Returns false for null, so after a true result the caller may use localGame without a null
    /// check.
    /// </summary>
    public static bool IsRemoteKind([NotNullWhen(true)] this LocalGame? localGame)
    {
        if (localGame == null)
        {
            return false;
        }

        return localGame.GameKind == GameKind.Remote;
    }

    public static bool IsManualKind([NotNullWhen(true)] this LocalGame? localGame)
    {
        if (localGame == null)
        {
            return false;
        }

        return localGame.GameKind == GameKind.Manual;
    }

    public static bool IsNotStarted([NotNullWhen(true)] this LocalGame? localGame)
    {
        if (localGame == null)
        {
            return false;
        }

        return localGame.GameState == GameState.NotStarted;
    }

    /// <summary>
    /// The opposite pattern: NotNullWhen(false) means a false result proves the game is non-null.
    /// </summary>
    public static bool IsEmpty([NotNullWhen(false)] this LocalGame? localGame)
    {
        return localGame == null;
    }

    public static bool IsFinalized([NotNullWhen(true)] this LocalGame? localGame)
    {
        // For a null game this yields a null state, which matches none of the three patterns
        // below, so null gives false and NotNullWhen(true) holds.
        var gameState = localGame?.GameState;
        return gameState is GameState.FinalLocked or GameState.FinalDeparted or GameState.Cancelled;
    }

    /// <summary>
    /// Replaces any existing identities with exactly one entry, while the Statisticians array is
    /// left as it was.
    /// </summary>
    public static void SetStatisticianIdentity(this LocalGame localGame, string statisticianId,
        AuthenticationType authenticationType)
    {
        localGame.StatisticianData ??= new StatisticianData();

        localGame.StatisticianData.StatisticianIdentities =
        [
            new StatisticianIdentity
            {
                Id = statisticianId,
                AuthType = authenticationType
            }
        ];
    }
}
