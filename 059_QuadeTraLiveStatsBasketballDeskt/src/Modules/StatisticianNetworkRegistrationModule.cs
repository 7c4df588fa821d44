/*
 * Registers the statistician-network HTTP client as a singleton when the environment enables the
 * statistician network.
 */
using Autofac;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.Modules;
using QuadeTra.LiveStats.StatisticianNetwork;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Modules
{
    [ExcludeFromCodeCoverage]
    internal sealed class StatisticianNetworkRegistrationModule : EnvironmentRegistrationModule
    {
        #region Constructor

        public StatisticianNetworkRegistrationModule(ILiveStatsEnvironment environment) : base(environment)
        {
        }

        #endregion

        #region Methods

        protected override void Load(ContainerBuilder builder)
        {
            // When the network is disabled, the method returns before base.Load, so the base
            // module registers nothing either.
            if (!Configuration.IsStatisticianNetworkEnabled)
            {
                return;
            }
            
            // The TypedParameter gives the configured base URL to any constructor parameter of
            // type string.
            builder.RegisterType<StatisticianNetworkHttpClient>().WithParameter(new TypedParameter(typeof(string), Configuration.StatisticianNetworkBaseUrl)).AsImplementedInterfaces().SingleInstance();

            base.Load(builder);
        }

        #endregion
    }
}
