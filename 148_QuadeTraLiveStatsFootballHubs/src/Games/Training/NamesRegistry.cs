/*
 * Loads two lists of names from JSON resources embedded in the assembly and hands them out through
 * instance getters. The static constructor fills both arrays once, when the type is first used.
 * Each loader reads its resource, deserializes it as a string array and falls back to a one-entry
 * placeholder list. A missing resource, bad JSON or a null result is logged or treated as empty,
 * so neither array is ever empty.
 */
using System;
using System.IO;
using System.Reflection;
using QuadeTra.Logging;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Training
{
    public class NamesRegistry
    {
        private static readonly string[] FirstNames;
        private static readonly string[] LastNames;

        static NamesRegistry()
        {
            FirstNames = LoadFirstNames();
            LastNames = LoadLastNames();
        }

        /// <summary>
        /// Returns the same shared array on every call, so a change a caller makes to its elements
        /// is seen by every other user.
        /// </summary>
        public string[] GetFirstNames() => FirstNames;

        public string[] GetLastNames() => LastNames;

        private static string[] LoadFirstNames()
        {
            // The resource name is the class namespace plus the file name, so the JSON file has to
            // be embedded under that namespace.
            string resourcePath = typeof(NamesRegistry).Namespace + ".firstnames.json";
            string[] first = TryDeserialize(() => LoadJson(resourcePath));
            if (first.Length == 0)
            {
                first = new string[]
                {
                    "FirstName"
                };
            }
            return first;
        }

        private static string[] LoadLastNames()
        {
            string resourcePath = typeof(NamesRegistry).Namespace + ".lastnames.json";
            string[] last = TryDeserialize(() => LoadJson(resourcePath));
            if (last.Length == 0)
            {
                last = new string[]
                {
                    "LastName"
                };
            }
            return last;
        }

        /// <summary>
        /// Any exception from the load or the parse is logged and turned into an empty array, which
        /// the callers then replace with their placeholder.
        /// </summary>
        private static string[] TryDeserialize(Func<string> loadJson)
        {
            ILogger logger = LoggerManager.GetLogger<NamesRegistry>();
            try
            {
                return JsonConvert.DeserializeObject<string[]>(loadJson()) ?? Array.Empty<string>();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Error loading names database.");
                return Array.Empty<string>();
            }
        }

        /// <summary>
        /// The exception thrown for a missing resource is caught by TryDeserialize, so it never
        /// escapes the static constructor.
        /// </summary>
        private static string LoadJson(string resourcePath)
        {
            using Stream? resourceStream =
                typeof(NamesRegistry).GetTypeInfo().Assembly.GetManifestResourceStream(resourcePath);
            if (resourceStream == null)
            {
                throw new InvalidOperationException($"Unable to find '{resourcePath}' as an embedded resource.");
            }
            using StreamReader reader = new(resourceStream);
            return reader.ReadToEnd();
        }
    }
}
