/*
 * Single-method contract that returns a directory path for exported games.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.ExistingGames
{
    public interface IExportedGamesDirectoryProvider
    {
        string GetExportedGamesDirectory();
    }
}
