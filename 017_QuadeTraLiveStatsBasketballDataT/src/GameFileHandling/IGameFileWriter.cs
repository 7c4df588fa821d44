/*
 * Writes a game file out to a stream, to a byte array, or to a file at a given path.
 */
using System.IO;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling
{
    public interface IGameFileWriter
    {
        void WriteToStream(GameFile gameFile, Stream inputStream);
        byte[] WriteToBytes(GameFile gameFile);
        void WriteToFile(GameFile gameFile, string filePath);
    }
}
