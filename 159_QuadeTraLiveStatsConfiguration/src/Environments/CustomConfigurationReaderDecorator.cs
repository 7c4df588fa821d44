/*
 * Wraps another configuration reader and hides a fixed set of (section, key) pairs. Reads of those
 * pairs give back the caller's default, or a failed TryGetValue, instead of any stored value. All
 * other reads pass straight through to the wrapped reader. Reads without a section are matched
 * against entries whose section is null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.LiveStats.Configuration.Environments;

internal sealed class CustomConfigurationReaderDecorator : IConfigurationReader
{
    /// <summary>
    /// Pairs whose stored values are ignored; a null section stands for reads made without one.
    /// </summary>
    private readonly IReadOnlySet<(string? Section, string Key)> _defaultValueOnlyProperties;
    private readonly IConfigurationReader _reader;

    public CustomConfigurationReaderDecorator(IConfigurationReader reader,
        IReadOnlySet<(string? Section, string Key)> defaultValueOnlyProperties)
        => (_reader, _defaultValueOnlyProperties) = (reader, defaultValueOnlyProperties);

    public T GetValueOrDefault<T>(string key, T defaultValue)
    {
        if (IsDefaultValueOnlyProperty(key))
        {
            return defaultValue;
        }

        return _reader.GetValueOrDefault(key, defaultValue);
    }

    public T GetValueOrDefault<T>(string section, string key, T defaultValue)
    {
        // The key comes first here because the helper's section parameter is optional and last.
        if (IsDefaultValueOnlyProperty(key, section))
        {
            return defaultValue;
        }

        return _reader.GetValueOrDefault(section, key, defaultValue);
    }

    public bool TryGetValue<T>(string key, [NotNullWhen(true)] out T? value)
    {
        if (IsDefaultValueOnlyProperty(key))
        {
            // Reported as absent, so callers fall back exactly as if nothing were stored.
            value = default;
            return false;
        }

        return _reader.TryGetValue(key, out value);
    }

    public bool TryGetValue<T>(string section, string key, [NotNullWhen(true)] out T? value)
    {
        if (IsDefaultValueOnlyProperty(key, section))
        {
            value = default;
            return false;
        }

        return _reader.TryGetValue(section, key, out value);
    }

    private bool IsDefaultValueOnlyProperty(string key, string? section = null)
    {
        // A null key throws here before any lookup, whichever overload was called.
        ArgumentNullException.ThrowIfNull(key);

        // With the set's default tuple comparer, an entry (null, "x") does not hide a read of "x"
        // under a section.
        return _defaultValueOnlyProperties.Contains((section, key));
    }
}
