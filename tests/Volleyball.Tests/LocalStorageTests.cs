/*
 * Checks that games survive a round trip through the LiteDB local game repository, and how the two
 * setup-data providers treat stored setup versions. Each test instance gets its own temporary
 * database path named by a GUID, and Dispose deletes that file. The volleyball LocalGame holds a
 * typed setup. StoredGame is the shared local game type, which carries versioned setup data.
 */
using Xunit;
using QuadeTra.eScoresheet.Volleyball.LocalStorage;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.Providers;
using QuadeTra.LiveStats.LocalStorage.LiteDB.LocalGames;
using QuadeTra.LiveStats.Models;
using V1 = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V1;
using V2 = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;
using StoredGame = QuadeTra.LiveStats.LocalStorage.LocalGames.LocalGame;

namespace Volleyball.Tests;

public sealed class LocalStorageTests : IDisposable
{
    private readonly string _file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

    public void Dispose() => File.Delete(_file);

    [Fact]
    public void A_saved_game_is_listed_with_its_setup()
    {
        var repository = new LiteDBLocalGameRepository<LocalGame>(_file);
        repository.Store(new LocalGame
        {
            FixtureId = "vb-1",
            TeamOneName = "Lions",
            TeamTwoName = "Tigers",
            GameState = QuadeTra.eScoresheet.Volleyball.LocalStorage.GameState.InProgress,
            SetupData = new GameSetup { Discipline = Discipline.Beach }
        });

        // A second repository opened on the same file does the reading, so the assertions see what
        // was written to disk.
        var game = Assert.Single(new LiteDBLocalGameRepository<LocalGame>(_file).GetAll());

        // GameState is fully qualified to keep it apart from the GameState in
        // QuadeTra.LiveStats.Models, which is also imported.
        Assert.Equal(("vb-1", "Lions", "Tigers", QuadeTra.eScoresheet.Volleyball.LocalStorage.GameState.InProgress), (game.FixtureId, game.TeamOneName, game.TeamTwoName, game.GameState));
        Assert.Equal(Discipline.Beach, game.SetupData.Discipline);
    }

    /// <summary>
    /// With "v2" setup data holding StatsEngineId 7, both providers read 7. With no version and V1
    /// setup data holding Id 42, SetupDataV1Provider gives 42 as the StatsEngineId, while
    /// SetupDataProvider yields no id.
    /// </summary>
    [Theory]
    [InlineData("v2", 7L, 7L)]
    [InlineData(null, 42L, null)]
    public void V2_setups_are_read_as_stored_and_only_the_v1_provider_converts_older_ones(string version, long expectedId, long? expectedIdWithoutConversion)
    {
        var game = new StoredGame { FixtureId = "vb-1", LastUpdatedAtUtc = DateTime.UtcNow, StreamKey = "key", GameKind = GameKind.Manual, SetupDataVersion = version };
        if (version == "v2")
        {
            game.SetSetupData(new V2.GameSetup { Competition = new V2.Competition { CompetitionId = new V2.Id { StatsEngineId = 7 } } });
        }
        else
        {
            game.SetSetupData(new V1.GameSetup { Competition = new V1.Competition { CompetitionId = new V1.EntityId { Id = 42, ExternalId = "c42" } } });
        }

        // Both providers are built with null, and this call works regardless.
        Assert.Equal(expectedId, new SetupDataV1Provider(null).Get(game).Competition.CompetitionId.StatsEngineId);
        Assert.Equal(expectedIdWithoutConversion, new SetupDataProvider(null).Get(game)?.Competition.CompetitionId.StatsEngineId);
    }
}
