/*
 * Registers one shared statistician network client, giving it the base URL read from the
 * environment configuration passed to this module.
 */
using Autofac;

using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.StatisticianNetwork;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// Registers the statistician network client at the configured base URL.
    /// </summary>
    public class StatisticianNetworkRegistrationModule : Module
    {
        private readonly EnvironmentConfiguration _configuration;

        public StatisticianNetworkRegistrationModule(EnvironmentConfiguration configuration)
        {
            _configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // A TypedParameter of type string is given to any string constructor parameter of the
            // client, so the URL fills each of them.
            builder.RegisterType<StatisticianNetworkHttpClient>().WithParameter(new TypedParameter(typeof(string), _configuration.StatisticianNetworkBaseUrl)).AsImplementedInterfaces().SingleInstance();
        }
    }
}
