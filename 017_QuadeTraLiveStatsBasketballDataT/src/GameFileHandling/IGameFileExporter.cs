/*
 * Builds a game file for a fixture and derives a file name for it.
 */
namespace QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling
{
    public interface IGameFileExporter
    {
        GameFile Export(string fixtureId);
        string GetFileName(GameFile file);
    }
}
