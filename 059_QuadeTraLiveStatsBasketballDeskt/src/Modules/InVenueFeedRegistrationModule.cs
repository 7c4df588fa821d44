/*
 * Registers the in-venue feed services with Autofac, but only when the environment configuration
 * enables the feed. A feature flag chooses between access-controlled and plain versions of the
 * message serializer and the client factory, and both methods check the same flag so the two
 * always match. The client factory is built from the serializer, plus the auth data provider in
 * the access-controlled case, and the listener is built from the factory. Most services are single
 * instances, and the reconnector is created as soon as the container is built.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration.FeatureConfigurations;
using QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Aggregators;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Clients;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Clients.AccessControl;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers.Serialization;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.Extensions;
using QuadeTra.LiveStats.DesktopBase.Modules;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.Listeners;
using QuadeTra.LiveStats.InVenueFeed.Serialization;
using QuadeTra.LiveStats.LocalStorage.ApplicationSettings;
using QuadeTra.LiveStats.LocalStorage.InVenueFeedLicense;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Modules
{
    [ExcludeFromCodeCoverage] // DI only
    internal sealed class InVenueFeedRegistrationModule : EnvironmentRegistrationModule
    {
        /// <summary>
        /// Kept for the serializer and client factory delegates, which read AclInVenueFeedEnabled
        /// when they are first resolved.
        /// </summary>
        private readonly FeatureConfiguration _featureConfiguration;

        public InVenueFeedRegistrationModule(ILiveStatsEnvironment environment, FeatureConfiguration featureConfiguration)
            : base(environment)
        {
            _featureConfiguration = featureConfiguration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Returning here also skips base.Load at the end, so when the feed is disabled neither
            // this module nor its base registers anything.
            if (!Configuration.IsInVenueFeedEnabled)
            {
                return;
            }

            // --- ACL configuration ----

            builder.Register(CreateAuthDataProvider)
                   .AsImplementedInterfaces()
                   .SingleInstance();

            builder.Register(CreateMessageSerializer)
                   .As<IMessageSerializer>()
                   .SingleInstance();

            // The delegate resolves IMessageSerializer and, with access control on,
            // IAuthDataProvider. Autofac resolves them lazily at that point, so the order of these
            // registration calls does not matter.
            builder.Register(CreateFactory)
                   .AsImplementedInterfaces()
                   .SingleInstance();

            // ---- ACL configuration ----

            builder.RegisterType<InVenueFeedClientManager>()
                   .AsImplementedInterfaces()
                   .SingleInstance();

            builder.Register(CreateInVenueFeedListener)
                   .AsImplementedInterfaces()
                   .SingleInstance();

            // Starts the listener again after a socket or listener error, as the hub broadcaster
            // reports to its clients.
            builder.RegisterType<InVenueFeedListenerReconnector>()
                   .AsSelf()
                   .SingleInstance()
                   .AutoActivate();

            builder.RegisterType<InVenueFeedReadModelAggregator>()
                   .AsAggregator();

            builder.RegisterType<AutoInVenueFeedActivator>()
                   .AsSelf()
                   .SingleInstance();

            // Registered only under its concrete type, so consumers must ask for
            // AccessLevelSyncService itself rather than an interface.
            builder.Register(AccessLevelSyncService)
                   .SingleInstance();

            builder.Register(SyncServiceTransport)
                   .AsImplementedInterfaces()
                   .SingleInstance();

            base.Load(builder);
        }

        /// <summary>
        /// Static because it needs nothing from the module: the licence repository comes from the
        /// container, and the accepted access levels are a one-element array holding AccessLevel's
        /// default value.
        /// </summary>
        private static IAuthDataProvider CreateAuthDataProvider(IComponentContext context)
        {
            return new LocalRepositoryAuthDataProvider(context.Resolve<IInVenueFeedLicenseRepository>(), new[] { default(AccessLevel) });
        }

        /// <summary>
        /// With access control on, the serializer gets the same single default AccessLevel as the
        /// auth data provider; both variants get the assembly that contains
        /// DefaultInVenueFeedClientFactory.
        /// </summary>
        private IMessageSerializer CreateMessageSerializer(IComponentContext context)
        {
            if (_featureConfiguration.AclInVenueFeedEnabled)
            {
                return new AccessBasedJsonSerializer(new[] { default(AccessLevel) }, typeof(DefaultInVenueFeedClientFactory).Assembly);
            }
            return new JsonMessageSerializer(typeof(DefaultInVenueFeedClientFactory).Assembly);
        }

        private IInVenueFeedClientFactory CreateFactory(IComponentContext context)
        {
            if (_featureConfiguration.AclInVenueFeedEnabled)
            {
                return new AccessBasedInVenueFeedClientFactory(context.Resolve<IMessageSerializer>(),
                                                               context.Resolve<IAuthDataProvider>());
            }

            return new DefaultInVenueFeedClientFactory(context.Resolve<IMessageSerializer>());
        }

        private static InVenueFeedListener CreateInVenueFeedListener(IComponentContext context)
        {
            return new InVenueFeedListener(context.Resolve<IInVenueFeedStateService>(),
                                           context.Resolve<IInVenueFeedClientFactory>(),
                                           100);
        }

        private static AccessLevelSyncService AccessLevelSyncService(IComponentContext context)
        {
            return new AccessLevelSyncService(context.Resolve<ISyncServiceTransport>(),
                                              context.Resolve<IInVenueFeedLicenseRepository>(), context.Resolve<IApplicationSettingsRepository>());
        }

        /// <summary>
        /// An instance method because it reads both sync URLs from the inherited Configuration when
        /// the transport is first resolved; after that the single instance is reused.
        /// </summary>
        private ResilientSyncServiceTransport SyncServiceTransport(IComponentContext context)
        {
            return new ResilientSyncServiceTransport(Configuration.InVenueFeedAccessLastUpdateTimeUrl,
                                                     Configuration.InVenueFeedAccessSyncUrl);
        }
    }
}
