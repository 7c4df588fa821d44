/*
 * Builds a GameFile from the stored game for one fixture id.
 */
namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public interface IGameFileExporter
    {
        GameFile Export(string fixtureId);
    }
}
