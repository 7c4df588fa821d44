/*
 * Refreshes the locally stored remote configuration and reports whether consumers must reload it.
 */
using QuadeTra.LiveStats.Configuration.Remote.Models;

namespace QuadeTra.LiveStats.Configuration.Remote.Persistence;

public interface IRemoteConfigurationUpdater
{
    Task<ConfigurationUpdateResult> UpdateConfigurationAsync(CancellationToken cancellationToken = default);
}
