/*
 * Serializes a GameFile as its header JSON followed directly by the game JSON, deflate-compresses
 * that text and writes it to a stream, a byte array or a file; GameFileReader expects this layout.
 * WriteToBytes and WriteToFile both go through WriteToStream.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.Logging;
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling
{
    public class GameFileWriter : IGameFileWriter
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<GameFileWriter>();

        private readonly IDtoSerializer _dtoSerializer;

        public GameFileWriter(IDtoSerializer dtoSerializer)
        {
            _dtoSerializer = dtoSerializer;
        }

        public void WriteToStream(GameFile gameFile, Stream outputStream)
        {
            Guard.ArgumentNotNull(gameFile, nameof(gameFile));

            // A missing header is rejected up front, because the reader parses the first JSON
            // object as the header.
            if (gameFile.Header == null)
            {
                throw new ArgumentException($"{nameof(GameFile.Header)} property of supplied {nameof(GameFile)} instance must be initialized when writing.", nameof(gameFile));
            }

            // The text is built in memory first. The StreamWriter must be disposed before copying
            // so that its buffered text reaches memoryStream, and leaveOpen keeps memoryStream
            // usable afterwards.
            using (var memoryStream = new MemoryStream())
            {
                using (var streamWriter = new StreamWriter(memoryStream, Encoding.UTF8, 1024, leaveOpen: true))
                {
                    if (gameFile.Header != null)
                    {
                        var serializedHeader = _dtoSerializer.Serialize(gameFile.Header);
                        streamWriter.Write(serializedHeader);
                    }

                    var serializedGameFile = _dtoSerializer.Serialize(gameFile);
                    streamWriter.Write(serializedGameFile);
                }
                
                // leaveOpen keeps the caller's stream open. Disposing the DeflateStream writes the
                // final compressed block, so the output is complete only once this using block
                // ends.
                using (var deflateStream = new DeflateStream(outputStream, CompressionMode.Compress, leaveOpen: true))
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
                // ToArray runs after WriteToStream returns, once the deflate stream has been
                // disposed and its data flushed into memoryStream.
                return memoryStream.ToArray();
            }
        }

        public void WriteToFile(GameFile gameFile, string filePath)
        {
            try
            {
                // FileMode.Create replaces any existing file; any error is logged with the fixture
                // id and path, then rethrown unchanged.
                using (var fileStream = new FileStream(filePath, FileMode.Create))
                {
                    WriteToStream(gameFile, fileStream);
                    fileStream.Flush();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error writing game for fixture id {0}: {1}", gameFile.FixtureId, filePath);
                throw;
            }
        }
    }

    public class GameFileWriterException : Exception
    {
        public GameFileWriterException()
        {
        }
    }
}
