/*
 * Registers the program's services with Autofac, each one here as a single instance: the
 * configuration, application information, connection repositories and services, publishing and
 * error status tracking, followed by the two sport modules. CreateAggregatorFactory maps each
 * supported sport to a resolve of its aggregator, so an aggregator is only created when
 * MultiSportAggregatorFactory first asks for that sport.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Autofac;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Infrastructure.RegistrationModules;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Infrastructure;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.InputConnections;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Infrastructure.RegistrationModules;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Configurations;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Statuses;
using QuadeTra.LiveStats.Core.Versioning;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure
{
    /// <summary>
    /// The program's services below the window: connection stores in the program data folder,
    /// one publishing service shared by every sport, and the sport aggregators this build has
    /// (basketball and volleyball).
    /// </summary>
    public class ServicesRegistrationModule : Autofac.Module
    {
        private readonly Configuration configuration;

        public ServicesRegistrationModule(Configuration configuration)
        {
            this.configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Registering the object itself lets components take Configuration as a constructor
            // argument and receive the same object this module was given.
            builder.RegisterInstance(configuration);
            // Version information comes from the entry assembly, or from the executing assembly
            // when GetEntryAssembly returns null. The data folder is the configured
            // ProgramDataPath.
            builder.Register(_ => new ApplicationInformation(
                    new VersionInformationProvider().GetAssemblyVersionInformation(Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()),
                    configuration.ProgramDataPath))
                .As<IApplicationInformation>().SingleInstance();

            // Both repositories are given the same ProgramDataPath folder.
            builder.Register(_ => new InputConnectionRepository(configuration.ProgramDataPath)).AsSelf().SingleInstance();
            builder.RegisterType<InputConnectionService>().AsSelf().SingleInstance();
            builder.Register(_ => new OutputConnectionRepository(configuration.ProgramDataPath)).AsSelf().SingleInstance();
            builder.RegisterType<OutputConnectionService>().AsSelf().SingleInstance();

            builder.RegisterType<FilePublisherFactory>().As<IFilePublisherFactory>().SingleInstance();
            builder.RegisterType<PublishingService>().As<IPublishingService>().SingleInstance();
            builder.RegisterType<ApplicationErrorStatusTracker>().AsSelf().SingleInstance();

            builder.RegisterModule<BasketballRegistrationModule>();
            builder.RegisterModule<VolleyballRegistrationModule>();
            builder.Register(CreateAggregatorFactory).AsSelf().SingleInstance();
        }

        private static MultiSportAggregatorFactory CreateAggregatorFactory(IComponentContext context)
        {
            // The lambdas below run later, so they capture the ILifetimeScope rather than the
            // context, which Autofac does not allow to be used after the registration delegate has
            // returned.
            var scope = context.Resolve<ILifetimeScope>();
            // A sport missing from this dictionary makes GetOrCreate throw NotSupportedException.
            // Adding a sport therefore needs both its registration module and an entry here.
            return new MultiSportAggregatorFactory(new Dictionary<SportType, Func<ISportAggregator>>
            {
                [SportType.Basketball] = () => scope.Resolve<BasketballAggregator>(),
                [SportType.Volleyball] = () => scope.Resolve<VolleyballAggregator>(),
            });
        }
    }
}
