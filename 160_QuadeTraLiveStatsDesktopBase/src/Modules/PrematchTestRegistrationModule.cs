/*
 * Registers one singleton pre-match tests runner whose set of checks follows flags in the
 * environment configuration. The in-venue feed status and the two heartbeat services are passed
 * only when their flags are on, and null otherwise. The timeout is also taken from the
 * configuration.
 */
using QuadeTra.DateProviders;
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.DataPlatform;
using QuadeTra.LiveStats.PreMatchTests;
using QuadeTra.LiveStats.PreMatchTests.Runners;
using QuadeTra.LiveStats.DataWarehouse.RestClients;
using QuadeTra.LiveStats.InVenueFeed.Listeners;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Interfaces;

namespace QuadeTra.LiveStats.DesktopBase.Modules
{
    [ExcludeFromCodeCoverage]
    public sealed class PrematchTestRegistrationModule : Module
    {
        /// <summary>
        /// Source of the feature flags and the timeout read when the runner is created.
        /// </summary>
        private readonly EnvironmentConfiguration _configuration;

        public PrematchTestRegistrationModule(EnvironmentConfiguration configuration)
        {
            _configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.Register(CreatePreMatchTestsRunner)
                .AsImplementedInterfaces()
                .SingleInstance();

            base.Load(builder);
        }

        /// <summary>
        /// When the in-venue feed is enabled, IInVenueFeedListenerStatus must be registered,
        /// because Resolve throws otherwise. The heartbeat services use ResolveOptional, so they
        /// can be null even when their flags are on. For example, IsHeartbeatEnabled true with no
        /// IHeartbeatConnectivityService registered gives the runner null for that argument.
        /// </summary>
        private IPreMatchTestsRunner CreatePreMatchTestsRunner(IComponentContext context)
        {
            return new PreMatchTestsRunner(context.Resolve<IPreMatchTestsRunnerHandler>(),
                                           context.Resolve<Utils.PowerManagement.IPowerSupplyStatusProvider>(),
                                           context.Resolve<IPreMatchTestClient>(),
                                           context.Resolve<ILiveStreamHealthCheckClient>(),
                                           _configuration.IsInVenueFeedEnabled
                                                   ? context.Resolve<IInVenueFeedListenerStatus>()
                                                   : null,
                                           context.Resolve<ISystemInformationProvider>(),
                                           _configuration.IsHeartbeatEnabled
                                                   ? context.ResolveOptional<IHeartbeatConnectivityService>()
                                                   : null,
                                           _configuration.IsDataPlatformHeartbeatEnabled
                                                   ? context.ResolveOptional<IDataPlatformConnectivityService>()
                                                   : null,
                                           _configuration.PrematchTestsTimeout);
        }
    }
}
