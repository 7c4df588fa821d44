/*
 * Creates ALTAVAN environments for the base environment factory, tying each one to the server
 * metadata singleton.
 */
namespace QuadeTra.LiveStats.Basketball.Altavan.Server
{
    using Configuration;
    using Infrastructure.ALTAVAN;
    using LiveStats.Configuration.Environments;
    using EnvironmentConfiguration = Basketball.Configuration.EnvironmentConfiguration;
    using Environment = Infrastructure.ALTAVAN.LiveStatsEnvironment;

    public class EnvironmentFactory : LiveStatsEnvironmentFactoryBase<Environment, EnvironmentConfiguration>
    {
        /// <summary>
        /// Every environment receives ServerBasketballApplicationMetadata.Instance, so all of them
        /// share one application identity, one language set and one version.
        /// </summary>
        public override Environment CreateLiveStatsEnvironment(EnvironmentDetails details, string environmentDirectoryPath) =>
            new Environment(details, environmentDirectoryPath, ServerBasketballApplicationMetadata.Instance);
    }
}
