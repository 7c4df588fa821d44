/*
 * Contract for reading, storing and deleting string settings by key, with a caller-supplied
 * fallback for reads.
 */
namespace QuadeTra.LiveStats.LocalStorage.ApplicationSettings;

public interface IApplicationSettingsRepository
{
    string Get(string key, string defaultValue = "");

    void Store(string key, string value);

    void Delete(string key);
}
