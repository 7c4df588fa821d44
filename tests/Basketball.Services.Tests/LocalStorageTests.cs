/*
 * Stores two games in a new SQLite file, archives one, then opens a second repository on the same
 * file. The second repository shows that both games, their fields and the archive flag were
 * written to the file.
 */
using QuadeTra.LiveStats.Basketball.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.LocalStorage.Sqlite;
using Xunit;

namespace Basketball.Services.Tests;

public class LocalStorageTests
{
    [Fact]
    public void GamesSavedOnSqliteAreListedAndArchivingMovesOneToTheArchivedList()
    {
        var path = Path.Combine(Path.GetTempPath(), $"basketball-{Guid.NewGuid():N}.sqlite");
        try
        {
            ILocalGamesRepository repository = new Repository(path);
            repository.StoreGame(new LocalGame { FixtureId = "F1", CompetitionName = "League", Team1Name = "Home", Team2Name = "Away", ScheduledDate = new DateTime(2026, 1, 2, 18, 0, 0, DateTimeKind.Utc) });
            repository.StoreGame(new LocalGame { FixtureId = "F2", Team1Name = "North", Team2Name = "South" });

            repository.ArchiveGame("F2");

            // A fresh instance on the same path can only see what was actually written to the
            // file.
            ILocalGamesRepository reopened = new Repository(path);
            // Sorted first, because the listing order is not part of the check.
            Assert.Equal(new[] { "F1", "F2" }, reopened.GetAllGames().Select(g => g.FixtureId).OrderBy(id => id));
            var saved = Assert.Single(reopened.GetNonArchivedGames());
            Assert.Equal(("F1", "League", "Home", "Away"), (saved.FixtureId, saved.CompetitionName, saved.Team1Name, saved.Team2Name));
            Assert.True(Assert.Single(reopened.GetArchivedGames()).IsArchived);
        }
        finally
        {
            File.Delete(path);
        }
    }
}
