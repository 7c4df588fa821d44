/*
 * Serializes a GameFile through IDtoSerializer as the header text followed directly by the whole
 * file's text, in memory. It then deflate-compresses that buffer onto the output stream, matching
 * the header-then-game order that GameFileReader reads. WriteToBytes and WriteToFile both route
 * through WriteToStream. WriteToFile logs any failure with the fixture id and file path before
 * rethrowing it.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public class GameFileWriter : IGameFileWriter
    {
        private readonly IDtoSerializer dtoSerializer;

        public GameFileWriter(IDtoSerializer dtoSerializer)
        {
            this.dtoSerializer = dtoSerializer;
        }

        public void WriteToStream(GameFile gameFile, Stream outputStream)
        {
            Guard.ArgumentNotNull(gameFile, nameof(gameFile));

            // A missing header is rejected before anything is written, since the header text must
            // come first in the output.
            if (gameFile.Header == null)
                throw new ArgumentException($"{nameof(gameFile.Header)} property of supplied {nameof(GameFile)} instance must be initialized when writing.", nameof(gameFile));

            using (var memoryStream = new MemoryStream())
            {
                // leaveOpen true keeps memoryStream usable after this writer is disposed;
                // disposing it flushes the buffered text into memoryStream.
                using (var streamWriter = new StreamWriter(memoryStream, Encoding.UTF8, 1024, true))
                {
                    if (gameFile.Header != null)
                    {
                        var header = dtoSerializer.Serialize(gameFile.Header);
                        streamWriter.Write(header);
                    }
                    // The full file's text follows the header with no separator between the two.
                    var gameFileData = dtoSerializer.Serialize(gameFile);
                    streamWriter.Write(gameFileData);
                }
                // leaveOpen true leaves outputStream open for the caller, and disposing the
                // DeflateStream writes the final compressed block.
                using (var deflateStream = new DeflateStream(outputStream, CompressionMode.Compress, true))
                {
                    memoryStream.Position = 0;
                    memoryStream.CopyTo(deflateStream);
                }
            }
        }

        public byte[] WriteToBytes(GameFile gameFile)
        {
            Guard.ArgumentNotNull(gameFile, nameof(gameFile));

            using (var memoryStream = new MemoryStream())
            {
                WriteToStream(gameFile, memoryStream);
                // The compressed data is complete here because WriteToStream has already disposed
                // its DeflateStream.
                return memoryStream.ToArray();
            }
        }

        public void WriteToFile(GameFile gameFile, string filePath)
        {
            try
            {
                // FileMode.Create truncates an existing file at this path or creates a new one.
                using (var fileStream = new FileStream(filePath, FileMode.Create))
                {
                    WriteToStream(gameFile, fileStream);
                    fileStream.Flush();
                }
            }
            catch (Exception e)
            {
                // The exception is logged and then rethrown unchanged with `throw;`, which keeps
                // its stack trace.
                Logger.Error(e, "Error writing game for fixture id {0}: {1}", gameFile.FixtureId, filePath);
                throw;
            }
        }

        static readonly ILogger Logger = LoggerManager.GetLogger<GameFileWriter>();
    }
}
