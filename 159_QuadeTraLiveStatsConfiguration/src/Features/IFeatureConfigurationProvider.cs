/*
 * Returns a feature's configuration object looked up by its type, or null when there is none.
 */
namespace QuadeTra.LiveStats.Configuration.Features;

public interface IFeatureConfigurationProvider
{
    T? GetFeatureConfiguration<T>() where T : class;
}
