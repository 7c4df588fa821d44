/*
 * Member names, taken through nameof, serve as the settings-repository keys for the stored remote
 * configuration values.
 */
namespace QuadeTra.LiveStats.Configuration.Remote.Models;

internal enum RemoteConfigurationSettingType
{
    LastKnownRemoteConfig,

    LastRemoteConfigUpdateOnUtc
}
