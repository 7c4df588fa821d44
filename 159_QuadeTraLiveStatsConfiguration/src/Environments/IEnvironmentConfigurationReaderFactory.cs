/*
 * Lets each factory add a configuration reader for an environment of a league, or return null when
 * it has none; LiveStatsEnvironment skips null results.
 */
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.LiveStats.Configuration.Environments;

public interface IEnvironmentConfigurationReaderFactory<in T>
{
    IConfigurationReader? Create(T league, LiveStatsEnvironmentBase environment, IApplicationMetadata applicationMetadata);
}
