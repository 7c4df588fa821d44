/*
 * Contract for building a fixture's GameFile and for writing it out.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.DataTransfer
{
    public interface IGameFileExporter
    {
        string ExportToFile(string fixtureId);

        GameFile Export(string fixtureId);
    }
}
