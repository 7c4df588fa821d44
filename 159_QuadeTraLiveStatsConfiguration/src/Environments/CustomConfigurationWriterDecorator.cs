/*
 * Forwards a write only when the value differs from what the given readers currently resolve for
 * the same key, so unchanged values are not written again.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.LiveStats.Configuration.Environments;

internal sealed class CustomConfigurationWriterDecorator : IConfigurationWriter
{
    private readonly IConfigurationWriter _writer;
    private readonly IEnumerable<IConfigurationReader> _configReaders;

    public CustomConfigurationWriterDecorator(IConfigurationWriter writer, IEnumerable<IConfigurationReader> configReaders)
    {
        _configReaders = configReaders;
        _writer = writer;
    }

    public void WriteValue<T>(string section, string key, T value)
    {
        // default(T) is the fallback, so writing default(T) for a key no reader holds is skipped:
        // writing 0 to an absent int key compares 0 with 0 and nothing is written.
        var currentConfig = _configReaders.GetValueOrDefault(section, key, default(T));
        if (!EqualityComparer<T>.Default.Equals(currentConfig, value))
        {
            _writer.WriteValue(section, key, value);
        }
    }

    public void WriteValue<T>(string key, T value)
    {
        // Same check without a section, with the same default(T) effect.
        var currentConfig = _configReaders.GetValueOrDefault(key, default(T));
        if (!EqualityComparer<T>.Default.Equals(currentConfig, value))
        {
            _writer.WriteValue(key, value);
        }
    }
}
