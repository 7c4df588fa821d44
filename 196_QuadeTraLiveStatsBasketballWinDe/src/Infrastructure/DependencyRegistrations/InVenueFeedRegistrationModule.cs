/*
 * Registers the in-venue feed components, with the AclInVenueFeedEnabled feature flag choosing
 * between access-controlled and plain versions of the message serializer and client factory. The
 * auth data provider reads the local access repository at Public level and feeds the
 * access-controlled factory. The serializer feeds the factory, and the factory feeds the listener.
 * Separately, a resilient transport built from two configured URLs feeds the access level sync
 * service, which also writes the access repository and uses application settings. The
 * configuration passed to the constructor is read only when these factories first run.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Aggregators;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Clients;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Clients.AccessControl;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.ApplicationSettings;
using QuadeTra.LiveStats.Basketball.LocalStorage.InVenueFeed;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.Listeners;
using QuadeTra.LiveStats.InVenueFeed.Serialization;
using System.Reflection;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// The component registration module for InVenueFeed infrastructure components
    /// </summary>
    public class InVenueFeedRegistrationModule : Autofac.Module
    {
        /// <summary>
        /// Provides the feature flag and the two sync URLs; read lazily by the instance factory
        /// methods.
        /// </summary>
        private readonly EnvironmentConfiguration configuration;

        public InVenueFeedRegistrationModule(EnvironmentConfiguration configuration)
        {
            this.configuration = configuration;
        }

        /// <summary>
        /// Registers core InVenueFeed infrastructure components
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            // Registered whether or not the flag is set, but it is only consumed by the
            // access-controlled client factory.
            builder.Register(CreateAuthDataProvider).AsImplementedInterfaces().SingleInstance();
            builder.Register(CreateMessageSerializer).As<IMessageSerializer>().SingleInstance();

            // The factory is registered under its implemented interfaces, so the listener below
            // resolves whichever variant the flag picked.
            builder.Register(CreateFactory).AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<InVenueFeedClientManager>().AsImplementedInterfaces().SingleInstance();
            builder.Register(CreateInVenueFeedListener).AsImplementedInterfaces().SingleInstance();

            builder.RegisterType<InVenueFeedReadModelAggregator>().AsAggregator();
            builder.RegisterType<AutoInVenueFeedActivator>().AsSelf().SingleInstance();

            // Registered with no As clause, so it resolves only as its own concrete type.
            builder.Register(AccessLevelSyncService).SingleInstance();
            builder.Register(SyncServiceTransport).AsImplementedInterfaces().SingleInstance();
            
            base.Load(builder);
        }

        private static IAuthDataProvider CreateAuthDataProvider(IComponentContext context) => 
            new LocalRepositoryAuthDataProvider(context.Resolve<IInVenueFeedAccessReadRepository>(), AccessLevel.Public);

        /// <summary>
        /// Both branches pass the assembly containing DefaultInVenueFeedClientFactory. With the
        /// flag on, the serializer is also restricted to the Public access level.
        /// </summary>
        private IMessageSerializer CreateMessageSerializer(IComponentContext context)
        {
            if (configuration.FeatureConfiguration.AclInVenueFeedEnabled)
            {
                return new AccessBasedJsonSerializer(new[] { AccessLevel.Public }, typeof(DefaultInVenueFeedClientFactory).Assembly);
            }

            return new JsonMessageSerializer(typeof(DefaultInVenueFeedClientFactory).Assembly);
        }

        /// <summary>
        /// Reads the same flag as CreateMessageSerializer, so the serializer and factory variants
        /// always match. For example, with the flag on, the factory is access based and receives
        /// the access-based serializer.
        /// </summary>
        private IInVenueFeedClientFactory CreateFactory(IComponentContext context)
        {
            if (configuration.FeatureConfiguration.AclInVenueFeedEnabled)
            {
                return new AccessBasedInVenueFeedClientFactory(context.Resolve<IMessageSerializer>(),  context.Resolve<IAuthDataProvider>());
            }

            return new DefaultInVenueFeedClientFactory(context.Resolve<IMessageSerializer>());
        }
        
        /// <summary>
        /// Built on whichever client factory was registered; the count of 100 is passed as given.
        /// </summary>
        private static InVenueFeedListener CreateInVenueFeedListener(IComponentContext context) => 
            new InVenueFeedListener(context.Resolve<IInVenueFeedClientFactory>(), 100);

        private static AccessLevelSyncService AccessLevelSyncService(IComponentContext context) => 
            new AccessLevelSyncService(context.Resolve<ISyncServiceTransport>(), context.Resolve<IInVenueFeedAccessWriteRepository>(), context.Resolve<IApplicationSettingsRepository>());

        /// <summary>
        /// An instance method, unlike the static factories, because it needs the two URLs from the
        /// module's configuration.
        /// </summary>
        private ResilientSyncServiceTransport SyncServiceTransport(IComponentContext context) => 
            new ResilientSyncServiceTransport(configuration.InVenueFeedAccessLastUpdateTimeUrl, configuration.InVenueFeedAccessSyncUrl);
    }
}
