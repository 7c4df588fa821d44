/*
 * Decompresses deflate-compressed game data into memory and parses it with Newtonsoft.Json. A
 * headed file is a GameFileHeader object followed by the game object, both read from one reader as
 * multiple root contents. If the header cannot be deserialized, the data is treated as the
 * headerless version-zero layout. It is then rewound and read from the start with the factory's
 * version-zero serializer. Either way the returned GameFile has its Header set. ReadFromBytes only
 * wraps the bytes in a MemoryStream and calls ReadFromStream.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using QuadeTra.LiveStats.Core;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public class GameFileReader : IGameFileReader
    {
        private readonly IGameFileSerializerFactory serializerFactory;

        public GameFileReader(IGameFileSerializerFactory serializerFactory)
        {
            // A null factory fails at construction rather than on the first read.
            Guard.ArgumentNotNull(serializerFactory, nameof(serializerFactory));

            this.serializerFactory = serializerFactory;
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
                // The whole payload is inflated into memory first so it can be rewound for the
                // version-zero fallback. Because leaveOpen is not set, disposing this
                // DeflateStream also disposes inputStream.
                using (var deflateStream = new DeflateStream(inputStream, CompressionMode.Decompress))
                {
                    deflateStream.CopyTo(memoryStream);
                }

                // CopyTo leaves the position at the end, so it must be reset before parsing.
                memoryStream.Position = 0;

                var serializer = serializerFactory.CreateDefaultSerializer();
                // leaveOpen true on the StreamReader stops it from closing memoryStream, which the
                // version-zero path rewinds and reads again.
                using (var streamReader = new StreamReader(memoryStream, Encoding.UTF8, false, 1024, true))
                using (var jsonReader = new JsonTextReader(streamReader))
                {
                    // Moves the reader onto the next root token; a false return means the data ran
                    // out, which is reported as an invalid file.
                    void ReadObjectStart()
                    {
                        if (!jsonReader.Read())
                        {
                            throw new GameFileReaderException("Invalid Game File.");
                        }
                    }

                    // CloseInput false keeps the JSON reader from closing the stream reader, and
                    // SupportMultipleContent lets it read the header and the game as two
                    // consecutive root objects.
                    jsonReader.CloseInput = false;
                    jsonReader.SupportMultipleContent = true;

                    ReadObjectStart();
                    var gameFileHeader = ReadGameFileHeader(serializer, jsonReader);

                    GameFile gameFile;
                    // Undefined can only arrive here from the JsonSerializationException fallback,
                    // since a parsed header with no version is rejected in ReadGameFileHeader.
                    switch (gameFileHeader.Version)
                    {
                        case GameFileVersion.V1:
                            ReadObjectStart();
                            gameFile = ReadVersionOneGameFile(serializer, jsonReader);
                            break;

                        case GameFileVersion.Undefined:
                            // The headed read has already consumed part of the stream, so the data
                            // is rewound and parsed afresh as one object.
                            memoryStream.Position = 0;
                            gameFile = ReadVersionZeroGameFile(memoryStream);
                            break;
                        default:
                            throw new GameFileReaderException($"Game File Version not supported: {gameFileHeader.Version}.");
                    }

                    // Overwrites any header set during deserialization, so the result carries the
                    // header read or the Undefined placeholder.
                    gameFile.Header = gameFileHeader;
                    return gameFile;
                }
            }
        }

        /// <summary>
        /// Only a JsonSerializationException is taken to mean "no header" and turned into an
        /// Undefined placeholder. A header that parses but leaves Version at its default of 0
        /// (Undefined) is rejected outright.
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
                gameFileHeader = new GameFileHeader { Version = GameFileVersion.Undefined };
            }

            return gameFileHeader;
        }

        /// <summary>
        /// Any failure, not just a JSON one, is wrapped in GameFileReaderException with the
        /// original exception as the inner one.
        /// </summary>
        private static GameFile ReadVersionOneGameFile(JsonSerializer serializer, JsonReader jsonReader)
        {
            try
            {
                return serializer.Deserialize<GameFile>(jsonReader);
            }
            catch (Exception ex)
            {
                throw new GameFileReaderException("Invalid Game File.", ex);
            }
        }

        /// <summary>
        /// Uses the factory's separate version-zero serializer, and the header set here is set
        /// again by the caller.
        /// </summary>
        private GameFile ReadVersionZeroGameFile(Stream stream)
        {
            using (var streamReader = new StreamReader(stream, Encoding.UTF8, false, 1024, true))
            using (var jsonReader = new JsonTextReader(streamReader))
            {
                // With CloseInput false and leaveOpen true, disposing these readers leaves
                // memoryStream to the caller's using block.
                jsonReader.CloseInput = false;

                var gameFile = serializerFactory.CreateVersionZeroSerializer().Deserialize<GameFile>(jsonReader);
                gameFile.Header = new GameFileHeader { Version = GameFileVersion.Undefined };
                return gameFile;
            }
        }
    }
}
