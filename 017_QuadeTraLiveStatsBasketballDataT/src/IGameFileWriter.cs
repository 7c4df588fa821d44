/*
 * Writes a GameFile to a stream, returns it as bytes, or saves it at a file path.
 */
using System.IO;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public interface IGameFileWriter
    {
        void WriteToStream(GameFile gameFile, Stream inputStream);

        byte[] WriteToBytes(GameFile gameFile);

        void WriteToFile(GameFile gameFile, string filePath);
    }
}
