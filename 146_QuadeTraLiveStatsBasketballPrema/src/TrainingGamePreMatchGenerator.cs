/*
 * Loads a training-game pre-match fixture from a JSON resource embedded in this assembly and
 * deserializes it into a FixtureDto, returning null after logging if loading or parsing fails.
 */
using System;
using System.IO;
using System.Reflection;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball;
using QuadeTra.Logging;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Prematch
{
    internal sealed class TrainingGamePreMatchGenerator
    {
        public static FixtureDto GetPreMatch(string gameName)
        {
            return TryDeserialize(() => GetPreMatchJson(gameName));
        }

        public static string GetPreMatchJson(string gameName)
        {
            // The resource name is namespace, upper-cased game name and file name joined by dots,
            // so "demo" gives "<namespace>.DEMO.TrainingGamePreMatch.json"; a null gameName throws
            // here.
            return LoadJson($"{typeof(TrainingGamePreMatchGenerator).Namespace}.{gameName.ToUpper()}.{"TrainingGamePreMatch.json"}");
        }

        private static string LoadJson(string resourcePath)
        {
            using (var stream = typeof(TrainingGamePreMatchGenerator).GetTypeInfo().Assembly.GetManifestResourceStream(resourcePath))
            {
                // A missing resource becomes an exception, which GetPreMatch turns into a logged
                // null.
                if (stream == null)
                {
                    throw new InvalidOperationException($"Unable to find '{resourcePath}' as an embedded resource.");
                }

                using (var streamReader = new StreamReader(stream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// The JSON is loaded by a delegate called inside the try, so resource and name errors are
        /// caught along with parse errors.
        /// </summary>
        private static FixtureDto TryDeserialize(Func<string> loadJson)
        {
            var logger = LoggerManager.GetLogger<TrainingGamePreMatchGenerator>();

            try
            {
                return JsonConvert.DeserializeObject<FixtureDto>(loadJson());
            }
            catch (Exception e)
            {
                logger.Error(e, "Error loading pre-match database.");
                return null;
            }
        }
    }
}
