/*
 * Registers the data-platform services with Autofac in four groups, each switched on by its own
 * environment configuration flag: shared Pulsar, token, storage and settings services under
 * IsDataPlatformEnabled(), then subscriber, publisher and heartbeat services. Each flag is read on
 * its own, so a group is registered whatever the other flags say. Every registration is a single
 * instance. Factory methods run only when Autofac first resolves their service, so the order of
 * registrations within Load does not matter. Derived modules supply the aggregator and the command
 * sender through the two abstract factories.
 */
using Autofac;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DataPlatform.Authentication;
using QuadeTra.LiveStats.DataPlatform.Heartbeats;
using QuadeTra.LiveStats.DataPlatform.Pulsar;
using QuadeTra.LiveStats.DataPlatform.Aggregators;
using QuadeTra.LiveStats.DataPlatform.Senders;
using QuadeTra.LiveStats.DataPlatform.Serializers;
using QuadeTra.LiveStats.DataPlatform.Settings;
using QuadeTra.LiveStats.DataPlatform.Storage;
using QuadeTra.LiveStats.DataPlatform.Subscribers;
using QuadeTra.LiveStats.Hubs.DataPlatform.Services;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.DataPlatform.Publishers;
using QuadeTra.LiveStats.Configuration.Extensions;
using QuadeTra.LiveStats.Configuration.System;
using Microsoft.Extensions.Options;
using QuadeTra.LiveStats.Configuration;

namespace QuadeTra.LiveStats.DesktopBase.Modules
{
    /// <summary>
    /// Abstract so that each application module decides how its aggregator and command sender are
    /// built, while the rest of the wiring is shared here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class DataPlatformModule : EnvironmentRegistrationModule
    {
        protected DataPlatformModule(ILiveStatsEnvironment environment) : base(environment)
        {
        }

        /// <summary>
        /// Called by Autofac only when the publisher group is enabled, and at most once, since the
        /// result is registered as a single instance.
        /// </summary>
        protected abstract IDataPlatformAggregator CreateDataPlatformAggregator(IComponentContext componentContext);

        /// <summary>
        /// Called by Autofac only when the subscriber group is enabled; the sender is kept as a
        /// single instance and exposed under all its interfaces.
        /// </summary>
        protected abstract IDataPlatformCommandSender CreateDataPlatformCommandSender(IComponentContext componentContext);

        protected override void Load(ContainerBuilder builder)
        {
            // Shared group: the serializer factory below resolves IOptions<PulsarSettings>, which
            // is registered in this same group.
            if (Configuration.IsDataPlatformEnabled())
            {
                builder.RegisterType<StreamNativeFixtureTokenProvider>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

                builder.RegisterType<TokenAuthHandlerProvider>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

                builder.RegisterType<DataPlatformStorage>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

                builder.RegisterType<PulsarFactory>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

                // Built by hand rather than by RegisterType, so its two dependencies are resolved
                // explicitly in CreatePulsarSerializerFactory.
                builder.Register(CreatePulsarSerializerFactory)
                    .AsImplementedInterfaces()
                    .SingleInstance();

                // Exposed only as IOptions<DataPlatformSettings>, although the object inside is
                // built as a PulsarSettings.
                builder.Register(CreateDataPlatformSettings)
                    .As<IOptions<DataPlatformSettings>>()
                    .SingleInstance();

                builder.Register(CreatePulsarSettings)
                    .As<IOptions<PulsarSettings>>()
                    .SingleInstance();
            }
            
            if(Configuration.IsDataPlatformSubscriberEnabled)
            {
                builder.Register(CreateDataPlatformCommandSender)
                    .AsImplementedInterfaces()
                    .SingleInstance();

                builder.Register(CreateDataPlatformSubscriberService)
                    .AsImplementedInterfaces()
                    .SingleInstance();

                builder.RegisterType<PulsarSubscriberFactory>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

                // Registered AsSelf only, so consumers must depend on the concrete hub service
                // class; the same holds for the publisher and heartbeat hub services below.
                builder.RegisterType<DataPlatformSubscriberHubService>()
                    .AsSelf()
                    .SingleInstance();
            }

            if (Configuration.IsDataPlatformPublisherEnabled)
            {
                builder.Register(CreateDataPlatformAggregator)
                    .AsImplementedInterfaces()
                    .SingleInstance();

                builder.Register(CreateDataPlatformPublisherService)
                    .AsImplementedInterfaces()
                    .SingleInstance();

                builder.RegisterType<PulsarPublisherFactory>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

                builder.RegisterType<DataPlatformPublisherHubService>()
                    .AsSelf()
                    .SingleInstance();
            }

            // The heartbeat group registers its own HeartbeatSettings options, separate from the
            // heartbeat topic and timeout that sit in PulsarSettings.
            if (Configuration.IsDataPlatformHeartbeatEnabled)
            {
                builder.Register(CreateHeartbeatSettings)
                    .As<IOptions<HeartbeatSettings>>()
                    .SingleInstance();

                builder.RegisterType<HeartbeatService>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

                builder.RegisterType<PulsarHeartbeatFactory>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

                builder.RegisterType<HeartbeatRawZoneKeyProvider>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

                builder.RegisterType<DataPlatformHeartbeatHubService>()
                    .AsSelf()
                    .SingleInstance();
            }

            base.Load(builder);
        }

        /// <summary>
        /// Constructs SubscriberService directly with a typed logger, the subscriber factory and
        /// the subscriber state service, each resolved from the container when the service is first
        /// requested.
        /// </summary>
        protected IDataPlatformSubscriberService CreateDataPlatformSubscriberService(IComponentContext componentContext)
        {
            return new SubscriberService(componentContext.Resolve<Microsoft.Extensions.Logging.ILogger<SubscriberService>>(),
                componentContext.Resolve<IDataPlatformSubscriberFactory>(),
                componentContext.Resolve<IDataPlatformSubscriberStateService>());
        }

        protected IDataPlatformPublisherService CreateDataPlatformPublisherService(IComponentContext componentContext)
        {
            return new PublisherService(componentContext.Resolve<Microsoft.Extensions.Logging.ILogger<PublisherService>>(),
                componentContext.Resolve<IDataPlatformPublisherFactory>(),
                componentContext.Resolve<IDataPlatformPublisherStateService>());
        }

        protected IPulsarSerializerFactory CreatePulsarSerializerFactory(IComponentContext componentContext)
        {
            return new PulsarSerializerFactory(
                componentContext.Resolve<IOptions<PulsarSettings>>(),
                componentContext.Resolve<IAuthenticationTokenProvider>());
        }

        /// <summary>
        /// Copies source, sport, heartbeat period and expiration from configuration; Options.Create
        /// only wraps the object, with no binding or validation, so the values are used exactly as
        /// configured.
        /// </summary>
        private IOptions<HeartbeatSettings> CreateHeartbeatSettings(IComponentContext context)
        {
            var settings = new HeartbeatSettings
            {
                SourceId = Configuration.Source,
                SportId = Configuration.SportId,
                Period = Configuration.HeartbeatPeriod,
                Expiration = Configuration.HeartbeatExpiration
            };

            return Options.Create(settings);
        }
        
        /// <summary>
        /// Both options registrations call InitializeDataPlatformSettings afresh, so each holds its
        /// own PulsarSettings object filled from the same configuration.
        /// </summary>
        private IOptions<PulsarSettings> CreatePulsarSettings(IComponentContext context)
        {
            return Options.Create(InitializeDataPlatformSettings(context));
        }

        private IOptions<DataPlatformSettings> CreateDataPlatformSettings(IComponentContext context)
        {
            return Options.Create(InitializeDataPlatformSettings(context));
        }

        /// <summary>
        /// Builds one PulsarSettings from the environment configuration plus two values found at
        /// resolve time: the application type name and the device name.
        /// </summary>
        private PulsarSettings InitializeDataPlatformSettings(IComponentContext context)
        {
            var applicationType = Environment.ApplicationMetadata.ApplicationType.ToString();
            var deviceName = context.Resolve<ISystemInformationProvider>().GetSystemInformation().DeviceName;
            
            // For an application type Foo on a device named DESK01, SubscriptionNamePrefix becomes
            // "Foo-DESK01-". Client credentials and both batching settings are set to null, and
            // name normalization to None, here rather than taken from configuration.
            var settings = new PulsarSettings
            {
                SourceId = Configuration.Source,
                SportId = Configuration.SportId,
                ConsumerTopic = Configuration.PulsarConsumerTopic,
                ProducerTopic = Configuration.PulsarProducerTopic,
                HeartbeatTopic = Configuration.PulsarHeartbeatTopic,
                ServiceUrl = Configuration.PulsarServiceUrl,
                SubscriptionNamePrefix = $"{applicationType}-{deviceName}-",
                SchemaRegistryUrl = Configuration.PulsarSchemaRegistryUrl,
                ConsumerSources = Configuration.PulsarConsumerSources,
                IsSubscriptionResetEnabled = Configuration.IsPulsarSubscriptionResetEnabled,
                SubscriptionResetTimeOffset = Configuration.PulsarSubscriptionResetTimeOffset,
                SchemaNameNormalizationForm = SchemaNameNormalizationForm.None,
                ClientCredentialsOptions = null,
                HeartbeatBatchingSettings = null,
                ProducerBatchingSettings = null,
                IsPulsarClientLoggingEnabled = Configuration.IsPulsarClientLoggingEnabled,
                MessageSendTimeout = Configuration.PulsarMessageSendTimeout,
                HeartbeatSendTimeout = Configuration.PulsarHeartbeatSendTimeout,
                OperationTimeout = Configuration.PulsarOperationTimeout,
            };

            return settings;
        }
    }
}
