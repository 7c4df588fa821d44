/*
 * Loads first and last name lists once per process in the static constructor, reading JSON string
 * arrays embedded in the assembly, and returns the same arrays from the instance getters. Loading
 * runs LoadJson inside TryDeserialize: a missing resource, bad JSON or a null result all become an
 * empty array. The Load methods then replace an empty array with a single placeholder name, so
 * neither list is ever empty.
 */
using QuadeTra.Logging;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Training;

public class NamesRegistry
{
    private static readonly string[] FirstNames;
    private static readonly string[] LastNames;

    static NamesRegistry()
    {
        FirstNames = LoadFirstNames();
        LastNames = LoadLastNames();
    }

    public string[] GetFirstNames() => FirstNames;
    public string[] GetLastNames() => LastNames;

    private static string[] LoadFirstNames()
    {
        // The resource name is the class namespace plus the file name, so the JSON must be
        // embedded under that namespace's path.
        var resourcePath = typeof(NamesRegistry).Namespace + ".firstnames.json";
        var firstNames = TryDeserialize(() => LoadJson(resourcePath));

        if (firstNames.Length == 0)
        {
            firstNames = ["FirstName"];
        }
        
        return firstNames;
    }

    private static string[] LoadLastNames()
    {
        var resourcePath = typeof(NamesRegistry).Namespace + ".lastnames.json";
        var lastNames = TryDeserialize(() => LoadJson(resourcePath));

        if (lastNames.Length == 0)
        {
            lastNames = ["LastName"];
        }
        
        return lastNames;
    }

    private static string[] TryDeserialize(Func<string> loadJson)
    {
        var logger = LoggerManager.GetLogger<NamesRegistry>();
        
        try
        {
            return JsonConvert.DeserializeObject<string[]>(loadJson()) ?? [];
        }
        catch (Exception ex)
        {
            logger.Error(ex, "Error loading names database.");
            return [];
        }
    }

    private static string LoadJson(string resourcePath)
    {
        using (var stream = typeof(NamesRegistry).Assembly.GetManifestResourceStream(resourcePath))
        {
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
}
