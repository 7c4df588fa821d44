/*
 * Base Autofac module that holds the environment and gives derived modules shortcuts to its
 * configuration and application metadata.
 */
using Autofac;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.DesktopBase.Modules
{
    public class EnvironmentRegistrationModule : Module
    {
        protected readonly ILiveStatsEnvironment Environment;
        /// <summary>
        /// Read through on each access, so it always returns the environment's current
        /// Configuration.
        /// </summary>
        protected EnvironmentConfiguration Configuration => Environment.Configuration;
        protected IApplicationMetadata Metadata => Environment.ApplicationMetadata;

        protected EnvironmentRegistrationModule(ILiveStatsEnvironment environment)
        {
            Environment = environment;
        }
    }
}
