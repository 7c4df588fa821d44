/*
 * Wires the in-venue feed into the Autofac container. Two choices made here, the message
 * serializer and the client factory, both follow one feature flag, AclInVenueFeedEnabled, so the
 * two always agree. The factory delegate resolves the serializer and the auth data provider, and
 * the listener resolves the factory in turn. Autofac calls each delegate when its service is first
 * resolved, not when it is registered, so the order of registrations in Load does not decide the
 * order of construction. Except for the aggregator, every component is a container-wide singleton.
 */
using QuadeTra.LiveStats.LocalStorage.InVenueFeedLicense;
using System.Collections.Generic;
using System.Reflection;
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
using MessageSerializer = QuadeTra.LiveStats.InVenueFeed.Serialization.IMessageSerializer;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    public class InVenueFeedRegistrationModule : Autofac.Module
    {
        /// <summary>
        /// Environment settings kept from construction. Only the instance factory methods read
        /// them, and only for the feature flag and the sync URLs.
        /// </summary>
        private readonly EnvironmentConfiguration _configuration;

        public InVenueFeedRegistrationModule(EnvironmentConfiguration configuration)
        {
            _configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Exposed under every interface the provider implements. CreateFactory resolves it as
            // IAuthDataProvider, but only when the access-control flag is on.
            builder.Register(CreateAuthDataProvider).AsImplementedInterfaces().SingleInstance();

            // Registered only as the aliased IMessageSerializer, so both branches of
            // CreateMessageSerializer must return that type.
            builder.Register(CreateMessageSerializer).As<MessageSerializer>().SingleInstance();

            // Every interface of the chosen factory is exposed. CreateInVenueFeedListener resolves
            // it as IInVenueFeedClientFactory.
            builder.Register(CreateFactory).AsImplementedInterfaces().SingleInstance();

            builder.RegisterType<InVenueFeedClientManager>().AsImplementedInterfaces().SingleInstance();

            builder.Register(CreateInVenueFeedListener).AsImplementedInterfaces().SingleInstance();

            // The aggregator gets one instance per lifetime scope rather than a singleton (see
            // RegistrationExtensions.AsAggregator).
            builder.RegisterType<InVenueFeedReadModelAggregator>().AsAggregator();

            builder.RegisterType<AutoInVenueFeedActivator>().AsSelf().SingleInstance();

            // With no As clause, this is resolvable only as the AccessLevelSyncService type that
            // the delegate returns.
            builder.Register(AccessLevelSyncService).SingleInstance();

            // Exposed by its interfaces so that AccessLevelSyncService can resolve
            // ISyncServiceTransport.
            builder.Register(SyncServiceTransport).AsImplementedInterfaces().SingleInstance();

            base.Load(builder);
        }

        private static IAuthDataProvider CreateAuthDataProvider(IComponentContext context)
        {
            // The licence repository comes from another module and must be registered before the
            // first resolution.
            var repository = context.Resolve<IInVenueFeedLicenseRepository>();

            // A single-entry tier list holding the default value of AccessLevel.
            // CreateMessageSerializer builds the same list, so the provider and the serializer see
            // the same tiers.
            var clientFacingAclTiers = new List<AccessLevel>
            {
                default(AccessLevel),
            };

            return new LocalRepositoryAuthDataProvider(repository, clientFacingAclTiers.ToArray());
        }

        private MessageSerializer CreateMessageSerializer(IComponentContext context)
        {
            // Both serializers get the assembly that holds DefaultInVenueFeedClientFactory as the
            // set of types to look in.
            var typeAssemblies = new[]
            {
                typeof(DefaultInVenueFeedClientFactory).Assembly,
            };

            var clientFacingAclTiers = new List<AccessLevel>
            {
                default(AccessLevel),
            };

            // The cast gives the conditional expression a common type. Without it, the two
            // concrete serializer classes would not unify.
            return _configuration.FeatureConfiguration.AclInVenueFeedEnabled
                ? new AccessBasedJsonSerializer(clientFacingAclTiers.ToArray(), typeAssemblies)
                : (MessageSerializer)new JsonMessageSerializer(typeAssemblies);
        }

        private IInVenueFeedClientFactory CreateFactory(IComponentContext context)
        {
            // The client factory is picked by the same flag as the serializer, so the access-based
            // factory is always paired with the access-based serializer.
            return _configuration.FeatureConfiguration.AclInVenueFeedEnabled
                ? new AccessBasedInVenueFeedClientFactory(context.Resolve<MessageSerializer>(), context.Resolve<IAuthDataProvider>())
                : (IInVenueFeedClientFactory)new DefaultInVenueFeedClientFactory(context.Resolve<MessageSerializer>());
        }

        private static InVenueFeedListener CreateInVenueFeedListener(IComponentContext context)
        {
            var factory = context.Resolve<IInVenueFeedClientFactory>();

            // Passed to the listener as its second constructor argument, fixed at 100.
            const int maxCachedEventCount = 100;

            return new InVenueFeedListener(factory, maxCachedEventCount);
        }

        private static AccessLevelSyncService AccessLevelSyncService(IComponentContext context)
        {
            return new AccessLevelSyncService(
                context.Resolve<ISyncServiceTransport>(),
                context.Resolve<IInVenueFeedLicenseRepository>(),
                context.Resolve<QuadeTra.LiveStats.LocalStorage.ApplicationSettings.IApplicationSettingsRepository>());
        }

        private ResilientSyncServiceTransport SyncServiceTransport(IComponentContext context)
        {
            // Both URLs are read from configuration once, when the singleton is first built.
            return new ResilientSyncServiceTransport(_configuration.InVenueFeedAccessLastUpdateTimeUrl, _configuration.InVenueFeedAccessSyncUrl);
        }
    }
}
