/*
 * Registers the in-venue feed stack: a football message serializer, a client factory, a client
 * manager, a listener built over that factory, an aggregator and an activator. When
 * IsInVenueFeedEnabled is false, Load returns before any registration, so this module adds none of
 * these types to the container. The factory, manager, listener, aggregator and activator are
 * singletons.
 */
using Autofac;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Football.DesktopApp.Infrastructure;
using QuadeTra.LiveStats.Football.InVenueFeed;
using QuadeTra.LiveStats.Football.InVenueFeed.Clients;
using QuadeTra.LiveStats.Football.InVenueFeed.Serialization;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.Listeners;
using QuadeTra.LiveStats.InVenueFeed.Serialization;
using QuadeTra.LiveStats.Infrastructure;

namespace QuadeTra.LiveStats.Football.DesktopApp.Modules
{
    public sealed class InVenueFeedRegistrationModule : Module
    {
        private readonly EnvironmentConfiguration _environmentConfiguration;

        public InVenueFeedRegistrationModule(EnvironmentConfiguration environmentConfiguration)
        {
            _environmentConfiguration = environmentConfiguration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // The early return also skips the base.Load call at the end.
            if (!_environmentConfiguration.IsInVenueFeedEnabled)
            {
                return;
            }
            
            builder.RegisterType<FootballMessageSerializer>().As<IMessageSerializer>().SingleInstance();
            builder.RegisterType<InVenueFeedClientFactory>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<InVenueFeedClientManager>().AsImplementedInterfaces().SingleInstance();
            // The listener is built through a delegate so the buffer interval can be supplied. It
            // receives the singleton IInVenueFeedClientFactory registered above.
            builder.Register(CreateInVenueFeedListener).AsImplementedInterfaces().SingleInstance();
            // AsAggregator registers the type as itself and as its interfaces, with a single
            // instance.
            builder.RegisterType<InVenueFeedAggregator>().AsAggregator();
            builder.RegisterType<AutoInVenueFeedActivator>().AsSelf().SingleInstance();

            base.Load(builder);
        }

        private static InVenueFeedListener CreateInVenueFeedListener(IComponentContext context)
        {
            var inVenueFeedClientFactory = context.Resolve<IInVenueFeedClientFactory>();
            // The value is passed as the listener's second constructor argument, and the
            // constant's name gives its unit as milliseconds.
            const int bufferMilliseconds = 100;
            
            return new InVenueFeedListener(inVenueFeedClientFactory, bufferMilliseconds);
        }
    }
}
