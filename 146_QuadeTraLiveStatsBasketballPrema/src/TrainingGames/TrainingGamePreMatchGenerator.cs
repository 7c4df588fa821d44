/*
 * Loads a training game's prematch fixture from a JSON resource embedded in this assembly and
 * deserializes it with Newtonsoft.Json. The resource name is built from the class's namespace, the
 * upper-cased game name and a fixed suffix. A missing resource throws, but GetPreMatch catches
 * that and any parse error, logs it and returns null.
 */
using System.IO;
using System.Reflection;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball;
using QuadeTra.Logging;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Prematch.TrainingGames;

/// <summary>
/// Simple generator for the training games pre match.
/// </summary>
/// <remarks>
/// Provides embedded pre matches)
/// </remarks>
internal sealed class TrainingGamePreMatchGenerator
{
    public static FixtureDto? GetPreMatch(string gameName)
        => TryDeserialize(() => GetPreMatchJson(gameName));

    public static string GetPreMatchJson(string gameName)
        => LoadJson($"{typeof(TrainingGamePreMatchGenerator).Namespace}.{gameName.ToUpper()}.TrainingGamePreMatch.json");

    private static string LoadJson(string resourcePath)
    {
        using var stream = typeof(TrainingGamePreMatchGenerator)
            .GetTypeInfo().Assembly
            .GetManifestResourceStream(resourcePath);
        if (stream is null)
        {
            throw new InvalidOperationException($"Unable to find '{resourcePath}' as an embedded resource.");
        }

        using (var reader = new StreamReader(stream))
        {
            return reader.ReadToEnd();
        }
    }

    /// <summary>
    /// Takes a loader delegate so that resource lookup failures fall into the same catch as parse
    /// errors.
    /// </summary>
    private static FixtureDto? TryDeserialize(Func<string> loadJson)
    {
        var logger = LoggerManager.GetLogger<TrainingGamePreMatchGenerator>();
        try
        {
            return JsonConvert.DeserializeObject<FixtureDto>(loadJson());
        }
        catch (Exception ex)
        {
            logger.Error(ex, "Error loading pre-match database.");
            return null;
        }
    }
}
