/*
 * Module that stores the environment configuration passed to it; it does not override Load, so
 * adding it to a container registers nothing.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    public class StatisticianNetworkRegistrationModule : Module
    {
        private readonly EnvironmentConfiguration configuration;

        public StatisticianNetworkRegistrationModule(EnvironmentConfiguration configuration)
        {
            this.configuration = configuration;
        }
    }
}
