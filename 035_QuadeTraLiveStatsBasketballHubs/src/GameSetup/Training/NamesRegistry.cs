/*
 * Loads first and last names for training players from JSON string arrays embedded in the
 * assembly, once per process, in the static constructor. Any load failure is logged and treated as
 * an empty list, and an empty list is replaced by a single placeholder. As a result, both arrays
 * always hold at least one name.
 */
using System;
using System.IO;
using System.Reflection;
using QuadeTra.Logging;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.Training
{
    public class NamesRegistry
    {
        private readonly static string[] _firstNames;
        private readonly static string[] _lastNames;

        static NamesRegistry()
        {
            _firstNames = LoadNames("firstnames");
            _lastNames = LoadNames("lastnames");
        }

        /// <summary>
        /// Returns the shared static array itself, so any change a caller makes is seen by every
        /// instance.
        /// </summary>
        public string[] GetFirstNames() => _firstNames;

        public string[] GetLastNames() => _lastNames;

        private static string[] LoadNames(string type)
        {
            // For "firstnames" the resource name becomes
            // QuadeTra.LiveStats.Basketball.Hubs.GameSetup.Training.firstnames.json.
            var resourcePath = typeof(NamesRegistry).Namespace + "." + type + ".json";
            var names = TryDeserialize(() => LoadJson(resourcePath));
            
            if (names.Length == 0)
            {
                names = new[]
                {
                    "Default Name"
                };
            }

            return names;
        }

        private static string[] TryDeserialize(Func<string> loadJson)
        {
            var log = LoggerManager.GetLogger<NamesRegistry>();
            try
            {
                // A JSON null deserializes to null and is mapped to an empty array; a missing
                // resource or malformed JSON ends up in the catch.
                return JsonConvert.DeserializeObject<string[]>(loadJson()) ?? Array.Empty<string>();
            }
            catch (Exception e)
            {
                log.Error(e, "Error loading names database.");
                return Array.Empty<string>();
            }
        }

        private static string LoadJson(string resourcePath)
        {
            using (var resourceStream = typeof(NamesRegistry).GetTypeInfo().Assembly.GetManifestResourceStream(resourcePath))
            {
                if (resourceStream == null)
                {
                    throw new InvalidOperationException($"Unable to find '{resourcePath}' as an embedded resource.");
                }

                using (var reader = new StreamReader(resourceStream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
