/*
 * Loads a training game's pre-match Fixture from a JSON file embedded in this assembly and
 * deserializes it with Newtonsoft.Json. GetPreMatch builds the resource name, and TryDeserialize
 * runs the loader, so a missing resource or malformed JSON is logged and returned as null rather
 * than thrown.
 */
using System;
using System.IO;
using System.Reflection;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts;
using Newtonsoft.Json;
using static System.String;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Training
{
    public class AltavanOfficialTrainingGameGenerator
    {
        public static Fixture GetPreMatch()
        {
            // Lookup only succeeds if the embedded resource's full name starts with this class's
            // namespace, so moving the class needs the resource renamed too.
            var resourcePath = typeof(AltavanOfficialTrainingGameGenerator).Namespace + ".AltavanOfficialTrainingGamePreMatch.json";

            // Loading is passed as a delegate so that its exceptions are also caught and logged.
            return TryDeserialize(() => LoadJson(resourcePath));
        }

        private static string LoadJson(string resourcePath)
        {
            using (var stream = typeof(AltavanOfficialTrainingGameGenerator).GetTypeInfo().Assembly.GetManifestResourceStream(resourcePath))
            {
                // GetManifestResourceStream returns null for an unknown name; throwing here lets
                // TryDeserialize log a clear message.
                if (stream == null)
                {
                    throw new InvalidOperationException($"Unable to find '{resourcePath}' as an embedded resource.");
                }
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        private static Fixture TryDeserialize(Func<string> loadJson)
        {
            var log = LoggerManager.GetLogger<AltavanOfficialTrainingGameGenerator>();

            try
            {
                return JsonConvert.DeserializeObject<Fixture>(loadJson());
            }
            catch (Exception ex)
            {
                log.Error(ex, "Error loading pre-match database.");
                // Callers must handle null for any failure.
                return null;
            }
        }
    }
}
