/*
 * Declares key-value access to configuration, with or without a section. Readers either try a
 * lookup or fall back to a given default, and writers store a typed value.
 */
namespace QuadeTra.LiveStats.Configuration.Persistence;

public interface IConfigurationReader
{
    bool TryGetValue<T>(string key, out T? value);
    T GetValueOrDefault<T>(string key, T defaultValue);
    
    bool TryGetValue<T>(string section, string key, out T? value);
    T GetValueOrDefault<T>(string section, string key, T defaultValue);
}

public interface IConfigurationWriter
{
    void WriteValue<T>(string section, string key, T value);
    void WriteValue<T>(string key, T value);
}
