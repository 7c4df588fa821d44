/*
 * Typed lookup of settings by key, optionally within a section; TryGetValue reports absence, and
 * GetValueOrDefault substitutes a fallback.
 */
namespace QuadeTra.LiveStats.Infrastructure.Configuration
{
    public interface IConfigReader
    {
        bool TryGetValue<T>(string key, out T value);
        T GetValueOrDefault<T>(string key, T defaultValue);

        bool TryGetValue<T>(string section, string key, out T value);
        T GetValueOrDefault<T>(string section, string key, T defaultValue);
    }
}
