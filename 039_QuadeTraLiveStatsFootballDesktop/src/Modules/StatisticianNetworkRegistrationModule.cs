using Autofac;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.StatisticianNetwork;

namespace QuadeTra.LiveStats.Football.DesktopApp.Modules
{
    /// <summary>
    /// Registers the statistician network client when the network is enabled, at the configured
    /// address; otherwise nothing, and its hub is not mapped.
    /// </summary>
    public sealed class StatisticianNetworkRegistrationModule : Module
    {
        private readonly EnvironmentConfiguration _configuration;

        public StatisticianNetworkRegistrationModule(EnvironmentConfiguration configuration)
        {
            _configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            if (!_configuration.IsStatisticianNetworkEnabled)
            {
                return;
            }

            builder.RegisterType<StatisticianNetworkHttpClient>()
                .WithParameter(new TypedParameter(typeof(string), _configuration.StatisticianNetworkBaseUrl))
                .AsImplementedInterfaces().SingleInstance();

            base.Load(builder);
        }
    }
}
