/*
 * Copies a V2 GameSetup onto the LocalGame record kept in local storage. ToLocalGame sets the
 * fixture, stream and kind fields that the setup lacks, then calls Update, so creation and later
 * edits share one copy path.
 */
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.Synchronization.Time;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Extensions;

public static class GameSetupExtensions
{
    public static LocalGame ToLocalGame(this GameSetup setup, string fixtureId, string streamKey, string version,
        GameKind gameKind)
    {
        LocalGame localGame = new LocalGame
        {
            FixtureId = fixtureId,
            StreamKey = streamKey,
            GameKind = gameKind,
            LastUpdatedAtUtc = SynchronizedDateTime.GetUtcNow()
        };

        localGame.Update(setup, version);

        return localGame;
    }

    public static void Update(this LocalGame localGame, GameSetup setup, string version)
    {
        // Null-conditional chains give null when any link is missing, so a partial setup leaves
        // those fields null instead of throwing.
        localGame.CompetitionName = setup.MatchInformation?.Competition?.CompetitionName;
        localGame.GameId = setup.MatchInformation?.Match?.GameNumber;
        // Every update returns the game to the Setup state, whatever state it held before.
        localGame.GameState = GameState.Setup;
        localGame.LastUpdatedAtUtc = SynchronizedDateTime.GetUtcNow();
        localGame.TeamOneName = setup.MatchInformation?.TeamOne?.Details?.TeamName;
        localGame.TeamOneCode = setup.MatchInformation?.TeamOne?.Details?.TeamCode;
        localGame.TeamTwoName = setup.MatchInformation?.TeamTwo?.Details?.TeamName;
        localGame.TeamTwoCode = setup.MatchInformation?.TeamTwo?.Details?.TeamCode;
        localGame.ScheduledDate = setup.MatchInformation?.Match?.MatchTimeUtc ?? default;
        localGame.ApplicationVersion = version;
        // Stores the full setup, tagged with Constants.SetupData.LatestVersion and serialized with
        // the write settings.
        localGame.SetSetupData(setup, Constants.SetupData.LatestVersion, GameSetupSerializerSettings.Write);
    }
}
