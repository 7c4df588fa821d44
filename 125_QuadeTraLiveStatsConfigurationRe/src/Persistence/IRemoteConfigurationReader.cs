/*
 * Extends the configuration reader with lookup of a whole configuration object by its type.
 */
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.LiveStats.Configuration.Remote.Persistence;

public interface IRemoteConfigurationReader : IConfigurationReader
{
    T? GetConfiguration<T>() where T : class;
}
