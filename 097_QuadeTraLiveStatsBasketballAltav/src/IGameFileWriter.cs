/*
 * Contract for persisting a GameFile and returning a string, which ExportToFile passes back to its
 * caller.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.DataTransfer
{
    public interface IGameFileWriter
    {
        string WriteToFile(GameFile gameFile);
    }
}
