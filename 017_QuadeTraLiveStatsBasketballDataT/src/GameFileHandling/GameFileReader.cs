/*
 * Turns the deflate-compressed bytes that GameFileWriter produces back into a GameFile. The
 * decompressed text holds a header object followed by the game object for version one, or a single
 * game object for version zero. ReadFromStream reads the first object as a header, then either
 * reads on into the second object or rewinds and re-parses the whole text with the version-zero
 * serializer.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection.Metadata;
using System.Text;
using QuadeTra.LiveStats.Core;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling
{
    public class GameFileReader : IGameFileReader
    {
        private readonly IGameFileSerializerFactory _serializerFactory;

        public GameFileReader(IGameFileSerializerFactory serializerFactory)
        {
            Guard.ArgumentNotNull(serializerFactory, nameof(serializerFactory));
            _serializerFactory = serializerFactory;
        }

        public GameFile ReadFromBytes(byte[] gameData)
        {
            using (var memoryStream = new MemoryStream(gameData))
            {
                return ReadFromStream(memoryStream);
            }
        }

        public GameFile ReadFromStream(Stream inputStream)
        {
            using (var memoryStream = new MemoryStream())
            {
                // The DeflateStream is created without leaveOpen, so disposing it also disposes
                // the caller's input stream. The payload is decompressed fully into memory so that
                // it can be rewound for version zero.
                using (var deflateStream = new DeflateStream(inputStream, CompressionMode.Decompress))
                {
                    deflateStream.CopyTo(memoryStream);
                }

                memoryStream.Position = 0;

                var serializer = _serializerFactory.CreateDefaultSerializer();
                serializer.Converters.Add(new Int32ToInt64ArrayConverter());

                using (var reader = new StreamReader(memoryStream, Encoding.UTF8, false, 1024, leaveOpen: true))
                using (var jsonReader = new JsonTextReader(reader))
                {
                    // Advances the reader by one token, onto the start of the next object; if the
                    // input runs out, the file is rejected.
                    void ReadObjectStart()
                    {
                        var readSuccess = jsonReader.Read();
                        if (!readSuccess)
                        {
                            throw new GameFileReaderException("Invalid Game File.");
                        }
                    }

                    // CloseInput false keeps the memory stream open for the version-zero rewind.
                    // SupportMultipleContent lets the reader move past the end of the header into
                    // the next top-level object.
                    jsonReader.CloseInput = false;
                    jsonReader.SupportMultipleContent = true;

                    ReadObjectStart();
                    var gameFileHeader = ReadGameFileHeader(serializer, jsonReader);
                    GameFile gameFile;

                    switch (gameFileHeader.Version)
                    {
                        case GameFileVersion.Undefined: // V0
                            memoryStream.Position = 0;
                            gameFile = ReadVersionZeroGameFile(memoryStream);
                            break;
                        case GameFileVersion.V1:
                            // The reader still sits on the header's closing brace, so one more
                            // read moves onto the game object; if no object follows, the file is
                            // invalid.
                            ReadObjectStart();
                            gameFile = ReadVersionOneGameFile(serializer, jsonReader);
                            break;
                        default:
                            throw new GameFileReaderException($"Game File Version not supported: {gameFileHeader.Version}.");
                    }
                    
                    // The header parsed from the first object replaces whatever the game
                    // deserialization produced.
                    gameFile.Header = gameFileHeader;

                    return gameFile;
                }
            }
        }

        /// <summary>
        /// Returns the parsed header only when it names a version. A header that parses with
        /// Version Undefined throws GameFileReaderException, which the catch does not handle, so
        /// ReadFromStream's Undefined case is reached only through a JsonSerializationException.
        /// </summary>
        private static GameFileHeader ReadGameFileHeader(JsonSerializer serializer, JsonTextReader jsonReader)
        {
            GameFileHeader gameFileHeader;
            try
            {
                gameFileHeader = serializer.Deserialize<GameFileHeader>(jsonReader);

                if (gameFileHeader.Version == GameFileVersion.Undefined)
                {
                    throw new GameFileReaderException("Invalid Game File. Version is not specified in file header.");
                }
            }
            catch (JsonSerializationException)
            {
                // If the file is not header encoded (currently V0 files) DTO deserialization can fail due  tothe use if reflection.
                // jsonReader hack: Sometimes the serializer fails when it finds the header properties within v0 game file.
                gameFileHeader = new GameFileHeader
                {
                    Version = GameFileVersion.Undefined
                };
            }

            return gameFileHeader;
        }

        private static GameFile ReadVersionOneGameFile(JsonSerializer serializer, JsonReader jsonReader)
        {
            try
            {
                // Any failure, not only a JSON error, is wrapped in GameFileReaderException, with
                // the original kept as the inner exception.
                return serializer.Deserialize<GameFile>(jsonReader);
            }
            catch (Exception e)
            {
                throw new GameFileReaderException("Invalid Game File.", e);
            }
        }

        /// <summary>
        /// Reads the rewound stream as one GameFile with the version-zero serializer, using its own
        /// readers that leave the stream open; errors here are not wrapped.
        /// </summary>
        private GameFile ReadVersionZeroGameFile(Stream stream)
        {
            using (var streamReader = new StreamReader(stream, Encoding.UTF8, false, 1024, leaveOpen: true))
            using (var jsonReader = new JsonTextReader(streamReader))
            {
                jsonReader.CloseInput = false;
                var serializer = _serializerFactory.CreateVersionZeroSerializer();
                serializer.Converters.Add(new Int32ToInt64ArrayConverter());
                var gameFile = serializer.Deserialize<GameFile>(jsonReader);
                gameFile.Header = new GameFileHeader
                {
                    Version = GameFileVersion.Undefined
                };
                return gameFile;
            }
        }
    }
}
