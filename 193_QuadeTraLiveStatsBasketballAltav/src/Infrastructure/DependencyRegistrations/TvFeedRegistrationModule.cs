/*
 * Registers the TV feed components in Autofac. These are a shared JSON serializer, every client
 * behaviour type found in the behaviours' assembly, a TCP listener that turns connections into
 * clients, a client manager, the TV feed aggregator and a reconnector. The listener's client
 * builder gets the serializer and the behaviours through resolve delegates rather than as objects
 * it already holds.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Core;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.TvFeed.Aggregators;
using QuadeTra.LiveStats.Basketball.TvFeed.Clients;
using QuadeTra.LiveStats.Basketball.TvFeed.Clients.Behaviours;
using QuadeTra.LiveStats.Basketball.TvFeed.Listeners;
using QuadeTra.LiveStats.Basketball.TvFeed.Serialization;
using QuadeTra.LiveStats.TvFeed;
using System.Reflection;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations;
using WindowsApplication = System.Windows.Application;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// Represents Autofac registration module for TvFeed components.
    /// </summary>
    public class TvFeedRegistrationModule : Autofac.Module
    {
        private readonly EnvironmentConfiguration configuration;


        public TvFeedRegistrationModule(EnvironmentConfiguration configuration)
        {
            this.configuration = configuration;
        }


        protected override void Load(ContainerBuilder builder)
        {
            // The Assembly[] constructor parameter is filled with an empty array. One serializer
            // instance is shared by all clients.
            builder.RegisterType<JsonMessageSerializer>().As<IMessageSerializer>()
                .WithParameter((x, context) => x.ParameterType == typeof(Assembly[]),
                               (info, context) => new Assembly[0]) // Do not scan any assemblies.
                .SingleInstance();

            // Any type in that assembly that can be assigned to ITvFeedClientBehaviour is
            // registered under its interfaces. Because they are per dependency, each resolve of
            // IEnumerable<ITvFeedClientBehaviour> creates new behaviour objects.
            builder.RegisterAssemblyTypes(typeof(ITvFeedClientBehaviour).Assembly)
                .AssignableTo<ITvFeedClientBehaviour>()
                .AsImplementedInterfaces()
                .InstancePerDependency();

            // Each accepted connection becomes a client with the serializer and a fresh set of the
            // behaviours registered above.
            builder.RegisterType<AsyncTcpTvFeedListener>().AsImplementedInterfaces()
                .WithParameter((x, context) => x.ParameterType == typeof(TvFeedClientBuilder),
                               (info, context) =>
                               {
                                   // Autofac's context passed to this callback is only valid
                                   // during the call. Resolving IComponentContext gives a context
                                   // that stays usable after the parameter has been built.
                                   var scope = context.Resolve<IComponentContext>();
                                   // The arguments are method groups, not resolved values, so
                                   // ThreadedTvFeedClientBuilder decides when the serializer and
                                   // behaviours are resolved.
                                   return AsyncTvFeedClient.ThreadedTvFeedClientBuilder(scope.Resolve<IMessageSerializer>, scope.Resolve<IEnumerable<ITvFeedClientBehaviour>>);
                               })
                .SingleInstance();

            // A single client manager is shared by every component that asks for
            // ITvFeedClientManager.
            builder.RegisterType<TvFeedClientManager>().As<ITvFeedClientManager>().SingleInstance();

            // Register TVFeed aggregator.
            builder.RegisterType<TvFeedReadModelAggregator>().AsAggregator();

            // Register reconnector component.
            builder.RegisterType<TvFeedListenerReconnector>().AsSelf().SingleInstance();

            base.Load(builder);
        }
    }
}
