/*
 * Serializable snapshot of one game, holding fixture details, mode, setup data, print settings and
 * event DTOs, stored as deflate-compressed UTF-8 JSON. GetBytes serializes with Json.NET and
 * compresses, while FromStream decompresses and deserializes; FromBytes just feeds a byte array to
 * FromStream. While reading, a nested binder limits which embedded type names may be created.
 * ConstructFileName derives an .fls file name from the teams, the scheduled date and the game id.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.DataContracts.Events;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataTransfer
{
    /// <summary>
    /// Json.NET honours DataContract and DataMember, so the JSON keys are these Name values and
    /// deserialization fails when fixtureId or events is absent.
    /// </summary>
    [DataContract]
    public class GameFile
    {
        [DataMember(Name = "fixtureId", IsRequired = true)]
        public string FixtureId { get; internal set; }

        [DataMember(Name = "gameId")]
        public string GameId { get; internal set; }

        [DataMember(Name = "competitionName")]
        public string CompetitionName { get; internal set; }

        [DataMember(Name = "scheduledDate")]
        public DateTime ScheduledDateUtc { get; internal set; }

        [DataMember(Name = "team1Name")]
        public string Team1Name { get; internal set; }

        [DataMember(Name = "team1Code")]
        public string Team1Code { get; internal set; }

        [DataMember(Name = "team2Name")]
        public string Team2Name { get; internal set; }

        [DataMember(Name = "team2Code")]
        public string Team2Code { get; internal set; }

        [DataMember(Name = "lastUpdatedOn")]
        public DateTime LastUpdatedOn { get; internal set; }

        [DataMember(Name = "mode")]
        public MatchStateDto Mode { get; internal set; }

        [DataMember(Name = "dwhData")]
        public string DwhData { get; internal set; }

        [DataMember(Name = "printSettings")]
        public FixturePrintAndReportSettings PrintSettings { get; internal set; }

        [DataMember(Name = "events", IsRequired = true)]
        public EventDto[] Events { get; internal set; }

        /// <summary>
        /// Prefers GameId over FixtureId, and team codes over names, whenever the preferred value
        /// is not blank. Example: GameId "", FixtureId "F1" and codes "HOM" and "AWY" give "HOM vs
        /// AWY - yyyyMMdd - F1.fls", with the scheduled date's digits in place of the pattern.
        /// </summary>
        public string ConstructFileName()
        {
            var gameName = string.IsNullOrWhiteSpace(GameId) ? FixtureId : GameId;

            var team1 = string.IsNullOrWhiteSpace(Team1Code) ? Team1Name : Team1Code;
            var team2 = string.IsNullOrWhiteSpace(Team2Code) ? Team2Name : Team2Code;
            var invalidChars = Path.GetInvalidFileNameChars();

            // If either chosen team string holds a character the OS forbids in file names, the
            // team part is dropped rather than escaped, giving "yyyyMMdd - F1.fls".
            if (team1.Any(c => invalidChars.Contains(c)) || team2.Any(c => invalidChars.Contains(c)))
            {
                return
                    $"{ScheduledDateUtc:yyyyMMdd} - {gameName}.fls";
            }
                
            return
                $"{team1} vs {team2} - {ScheduledDateUtc:yyyyMMdd} - {gameName}.fls";
        }

        public byte[] GetBytes()
        {
            // TypeNameHandling.All writes a $type entry for every object and collection, which
            // lets FromStream, using the same setting, restore each value's runtime type.
            var jsonSerializationSettings = new JsonSerializerSettings()
            {
                TypeNameHandling = TypeNameHandling.All,
                Culture = System.Globalization.CultureInfo.InvariantCulture,
            };
            var json = JsonConvert.SerializeObject(this, jsonSerializationSettings);
            var jsonData = Encoding.UTF8.GetBytes(json);
            using (var ms = new MemoryStream())
            {
                // leaveOpen true keeps ms usable after the deflate stream is disposed. Disposing
                // it first flushes the final compressed block, so ToArray must come after this
                // block ends.
                using (var compressed = new DeflateStream(ms, CompressionMode.Compress, true))
                {
                    compressed.Write(jsonData, 0, jsonData.Length);
                }

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Decompresses the whole stream into memory before parsing, and disposing the
        /// DeflateStream also disposes inputStream because leaveOpen is not set. Input must be raw
        /// deflate data as GetBytes produces, not gzip or zlib-wrapped.
        /// </summary>
        public static GameFile FromStream(Stream inputStream)
        {
            using (var ms = new MemoryStream())
            {
                using (var compressed = new DeflateStream(inputStream, CompressionMode.Decompress))
                {
                    compressed.CopyTo(ms);
                }

                var json = Encoding.UTF8.GetString(ms.ToArray());

                var jsonSerializationSettings = new JsonSerializerSettings()
                {
                    TypeNameHandling = TypeNameHandling.All,
                    Culture = System.Globalization.CultureInfo.InvariantCulture,
                    SerializationBinder = new GameFileSerializationBinder(),
                };
                return JsonConvert.DeserializeObject<GameFile>(json, jsonSerializationSettings);
            }
        }

        public static GameFile FromBytes(byte[] gameData)
        {
            using (var ms = new MemoryStream(gameData))
            {
                return FromStream(ms);
            }
        }

        /// <summary>
        /// Wraps Json.NET's default binder: names are written unchanged, but every type resolved
        /// while reading must pass IsAllowed.
        /// </summary>
        private sealed class GameFileSerializationBinder : ISerializationBinder
        {
            private readonly DefaultSerializationBinder _inner = new DefaultSerializationBinder();

            public Type BindToType(string assemblyName, string typeName)
            {
                var type = _inner.BindToType(assemblyName, typeName);
                if (!IsAllowed(type))
                {
                    throw new JsonSerializationException($"Type '{typeName}' is not permitted in a game file.");
                }

                return type;
            }

            public void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                _inner.BindToName(serializedType, out assemblyName, out typeName);
            }

            /// <summary>
            /// Recurses into array element types and generic arguments, then checks the generic
            /// definition itself. Example: List&lt;EventDto&gt; passes because EventDto sits under
            /// QuadeTra.LiveStats and List`1 is in System.Collections.Generic.
            /// Nullable&lt;DateTime&gt; passes as a System value type. Dictionary&lt;string,
            /// Type&gt; fails because Type is a System class.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }

                if (type.IsGenericType)
                {
                    if (!type.GetGenericArguments().All(IsAllowed))
                    {
                        return false;
                    }

                    type = type.GetGenericTypeDefinition();
                }

                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || (type.IsValueType && type.Namespace == "System"))
                {
                    return true;
                }

                var ns = type.Namespace ?? string.Empty;
                return ns == "System.Collections.Generic"
                    || ns == "System.Collections.ObjectModel"
                    || ns.StartsWith("QuadeTra.LiveStats", StringComparison.Ordinal);
            }
        }
    }
}
