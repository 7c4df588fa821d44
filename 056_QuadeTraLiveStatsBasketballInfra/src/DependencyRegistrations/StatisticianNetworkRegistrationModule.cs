using Autofac;

using QuadeTra.LiveStats.Basketball.Configuration;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// Holds the environment configuration; Load is not overridden, so this module registers
    /// nothing.
    /// </summary>
    internal class StatisticianNetworkRegistrationModule : Module
    {
        private readonly EnvironmentConfiguration _configuration;

        public StatisticianNetworkRegistrationModule(EnvironmentConfiguration configuration)
        {
            _configuration = configuration;
        }
    }
}
