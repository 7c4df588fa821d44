/*
 * Resolves a configuration value by passing it through a sequence of readers in order, starting
 * from a caller-supplied default.
 */
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.LiveStats.Configuration;

public static class ConfigurationReaderExtensions
{
    public static T GetValueOrDefault<T>(this IEnumerable<IConfigurationReader> readers, string key, T defaultValue)
    {
        return GetValueOrDefault(readers, null, key, defaultValue);
    }

    public static T GetValueOrDefault<T>(this IEnumerable<IConfigurationReader> readers, string section, string key,
        T defaultValue)
    {
        var value = defaultValue;

        // Each reader gets the previous result as its default, so the last reader that holds the
        // key wins. An empty sequence returns defaultValue unchanged.
        foreach (var reader in readers)
        {
            value = section == null
                ? reader.GetValueOrDefault(key, value)
                : reader.GetValueOrDefault(section, key, value);
        }

        return value;
    }
}
