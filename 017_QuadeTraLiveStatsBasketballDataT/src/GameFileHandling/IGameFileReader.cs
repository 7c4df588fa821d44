/*
 * Parses a game file from either a stream or a raw byte array.
 */
using System.IO;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling
{
    public interface IGameFileReader
    {
        GameFile ReadFromStream(Stream inputStream);
        GameFile ReadFromBytes(byte[] gameData);
    }
}
