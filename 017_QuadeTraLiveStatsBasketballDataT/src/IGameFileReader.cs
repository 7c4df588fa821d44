/*
 * Turns compressed game file data, from a stream or a byte array, into a GameFile.
 */
using System.IO;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public interface IGameFileReader
    {
        GameFile ReadFromStream(Stream inputStream);
        
        GameFile ReadFromBytes(byte[] gameData);
    }
}
