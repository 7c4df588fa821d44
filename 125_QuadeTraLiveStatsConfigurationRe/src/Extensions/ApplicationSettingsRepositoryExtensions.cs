/*
 * Persists two remote-configuration values in the application settings repository, keyed by the
 * names of RemoteConfigurationSettingType members: the last fetched configuration JSON and the UTC
 * time of the last successful fetch. The timestamp is written and parsed with invariant culture,
 * so the round trip does not depend on the machine's locale.
 */
using System.Globalization;
using QuadeTra.LiveStats.Configuration.Remote.Models;
using QuadeTra.LiveStats.LocalStorage.ApplicationSettings;

namespace QuadeTra.LiveStats.Configuration.Remote.Extensions;

internal static class ApplicationSettingsRepositoryExtensions
{
    public static string? GetLastKnownRemoteConfig(this IApplicationSettingsRepository repository)
    {
        return repository.Get(nameof(RemoteConfigurationSettingType.LastKnownRemoteConfig), "");
    }

    public static void SetLastKnownRemoteConfig(this IApplicationSettingsRepository repository, string value)
    {
        repository.Store(nameof(RemoteConfigurationSettingType.LastKnownRemoteConfig), value);
    }

    public static DateTime? GetLastRemoteConfigUpdateOnUtc(this IApplicationSettingsRepository repository)
    {
        var foundValue = repository.Get(nameof(RemoteConfigurationSettingType.LastRemoteConfigUpdateOnUtc), "");
        // An empty or unparsable stored value yields null rather than an exception; the empty
        // default means no fetch has been recorded yet.
        return DateTime.TryParse(foundValue, DateTimeFormatInfo.InvariantInfo, out var lastUpdatedOnUtc) ? lastUpdatedOnUtc : null;
    }

    public static void SetLastRemoteConfigUpdateOnUtc(this IApplicationSettingsRepository repository, DateTime value)
    {
        var serializedValue = value.ToString(CultureInfo.InvariantCulture);
        repository.Store(nameof(RemoteConfigurationSettingType.LastRemoteConfigUpdateOnUtc), serializedValue);
    }
}
