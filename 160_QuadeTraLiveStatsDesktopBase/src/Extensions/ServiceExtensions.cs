/*
 * Adds one extension method per feature area, each wrapping that area's registration module and
 * passing it to the bootstrapper's RegisterModule. The methods differ mainly in which bootstrapper
 * state they hand the module: Environment, AppCancellation, or BootstrapperSettings values such as
 * LiveStatsAssemblies, ProfileFolderPath, ExecutingAssembly and SecretsProvider. Several cast
 * Environment to LiveStatsEnvironmentBase to reach its Configuration and ApplicationMetadata, so
 * Environment must already hold that type before they run. Three methods, for the remote data
 * store, command handlers and connection, register nothing when LiveStatsAssemblies is empty.
 * Nothing here orders the calls; callers choose which areas to register and when.
 */
using Autofac;
using QuadeTra.LiveStats.DesktopBase.Modules;
using Microsoft.Extensions.DependencyInjection;
using System.Linq;

namespace QuadeTra.LiveStats.DesktopBase.Extensions
{
    public static class ServiceExtensions
    {
        /// <summary>
        /// Registers required services.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterApplicationLifetime<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // The lifetime module gets the bootstrapper's AppCancellation and nothing else, so it
            // needs no environment or settings to be in place.
            bootstrapper.RegisterModule(new ApplicationLifetimeRegistrationModule(bootstrapper.AppCancellation));
        }

        /// <summary>
        /// Registers required services.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterEventStreamSubscribers<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // This module takes no arguments, so nothing on the bootstrapper has to be set before
            // this call.
            bootstrapper.RegisterModule(new EventStreamSubscribersRegistrationModule());
        }

        /// <summary>
        /// Registers required services.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterRemoteDataStore<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {

            // Any() throws ArgumentNullException when LiveStatsAssemblies is null; when the
            // collection is empty the remote data store module is not registered at all.
            if (bootstrapper.BootstrapperSettings.LiveStatsAssemblies.Any())
            {
                // The module gets the environment together with the assembly list that was just
                // found non-empty.
                bootstrapper.RegisterModule(
                    new RemoteDataStoreRegistrationModule(
                        bootstrapper.Environment,
                        bootstrapper.BootstrapperSettings.LiveStatsAssemblies));
            }
        }

        /// <summary>
        /// Registers required services.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterGlobalConfigurationManager<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // The direct cast throws InvalidCastException when Environment is some other type, and
            // reading Configuration fails with NullReferenceException when Environment is null;
            // the same holds for every other method here that uses this cast.
            bootstrapper.RegisterModule(
                new GlobalConfigurationManagerRegistrationModule(
                    ((Configuration.Environments.LiveStatsEnvironmentBase)bootstrapper.Environment).Configuration,
                    bootstrapper.BootstrapperSettings.ProfileFolderPath));
        }

        /// <summary>
        /// Registers required services.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterInfrastructure<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // Both arguments are read through casts of the same Environment property, so metadata
            // and configuration come from one environment.
            bootstrapper.RegisterModule(new InfrastructureRegistrationModule(
                ((Configuration.Environments.LiveStatsEnvironmentBase)bootstrapper.Environment).ApplicationMetadata,
                ((Configuration.Environments.LiveStatsEnvironmentBase)bootstrapper.Environment).Configuration));
        }

        /// <summary>
        /// Registers required services.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterLicensing<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // Environment is passed uncast, so unlike the Configuration-based methods this one
            // does not need a LiveStatsEnvironmentBase.
            bootstrapper.RegisterModule(new LicensingRegistrationModule(bootstrapper.Environment));
        }

        /// <summary>
        /// Registers required services.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterFixtures<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // Fixtures likewise receive the whole Environment object without a cast.
            bootstrapper.RegisterModule(new FixturesRegistrationModule(bootstrapper.Environment));
        }

        /// <summary>
        /// Registers required services.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterEula<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // ExecutingAssembly is read from BootstrapperSettings; calling
            // Assembly.GetExecutingAssembly() here would instead name the assembly that holds this
            // extension class.
            bootstrapper.RegisterModule(
                new EulaRegistrationModule(
                    bootstrapper.Environment,
                    bootstrapper.BootstrapperSettings.ExecutingAssembly));
        }

        /// <summary>
        /// Registers required services.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterReleaseNotes<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // Release notes take only Environment.
            bootstrapper.RegisterModule(
                new ReleaseNotesRegistrationModule(bootstrapper.Environment));
        }

        /// <summary>
        /// Registers required services.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterRemoteConfiguration<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // Remote configuration also depends on Environment alone.
            bootstrapper.RegisterModule(new RemoteConfigurationRegistrationModule(bootstrapper.Environment));
        }

        /// <summary>
        /// Registers required services.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterSynchronization<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // Synchronization is built from Environment alone, with no cast or settings.
            bootstrapper.RegisterModule(
                new SynchronizationRegistrationModule(
                    bootstrapper.Environment));
        }

        /// <summary>
        /// Registers required services.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterCommandHandlers<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // Same guard as RegisterRemoteDataStore: an empty LiveStatsAssemblies adds no command
            // handler module, and a null one throws from Any().
            if (bootstrapper.BootstrapperSettings.LiveStatsAssemblies.Any())
            {
                bootstrapper.RegisterModule(
                    new CommandHandlerRegistrationModule(
                        bootstrapper.BootstrapperSettings.LiveStatsAssemblies));
            }
        }

        /// <summary>
        /// Registers required services.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterSignalR<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // SignalR settings come from the cast environment's Configuration, so this call
            // carries the same LiveStatsEnvironmentBase requirement.
            bootstrapper.RegisterModule(
                new SignalRRegistrationModule(
                    ((Configuration.Environments.LiveStatsEnvironmentBase)bootstrapper.Environment).Configuration));
        }

        /// <summary>
        /// Registers required services.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterLiveStatsEnvironment<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // The environment module is generic over the bootstrapper's T and receives Environment
            // both uncast and as the two values read through the cast, so it also needs a
            // LiveStatsEnvironmentBase.
            bootstrapper.RegisterModule(
                new LiveStatsEnvironmentRegistrationModule<T>(
                    ((Configuration.Environments.LiveStatsEnvironmentBase)bootstrapper.Environment).ApplicationMetadata,
                    ((Configuration.Environments.LiveStatsEnvironmentBase)bootstrapper.Environment).Configuration,
                    bootstrapper.Environment));
        }

        /// <summary>
        /// Registers required services.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterAutoUpdater<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // The auto updater module likewise takes only Environment.
            bootstrapper.RegisterModule(new AutoUpdaterRegistrationModule(bootstrapper.Environment));
        }

        /// <summary>
        /// Registers LiveStats connection services into application container.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterConnection<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // Connection services follow the same empty-assembly rule: with no LiveStats
            // assemblies this method registers nothing, and a null collection throws from Any().
            if (bootstrapper.BootstrapperSettings.LiveStatsAssemblies.Any())
            {
                bootstrapper.RegisterModule(
                    new ConnectionRegistrationModule(
                        bootstrapper.Environment,
                        bootstrapper.BootstrapperSettings.LiveStatsAssemblies));
            }
        }

        /// <summary>
        /// Registers required services.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterPrematchTest<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // Prematch test settings also come from the cast environment's Configuration.
            bootstrapper.RegisterModule(
                new PrematchTestRegistrationModule(
                    ((Configuration.Environments.LiveStatsEnvironmentBase)bootstrapper.Environment).Configuration));
        }

        /// <summary>
        /// Registers required dependencies for webapi endpoints.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterWebapi<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // SecretsProvider from BootstrapperSettings goes to this module and, in
            // RegisterErrorReport, to the error report module as well.
            bootstrapper.RegisterModule(
                new WebapiRegistrationModule(
                    bootstrapper.Environment,
                    bootstrapper.BootstrapperSettings.SecretsProvider));
        }

        /// <summary>
        /// Registers required services.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterAuthentication<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // Authentication receives Environment uncast.
            bootstrapper.RegisterModule(
                new AuthenticationRegistrationModule(
                    bootstrapper.Environment));
        }

        /// <summary>
        /// Registers required services.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterErrorReport<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // Error reporting takes ProfileFolderPath, the same setting
            // RegisterGlobalConfigurationManager uses, along with SecretsProvider and Environment.
            bootstrapper.RegisterModule(new ErrorReportRegistrationModule(
                bootstrapper.Environment,
                bootstrapper.BootstrapperSettings.ProfileFolderPath,
                bootstrapper.BootstrapperSettings.SecretsProvider));
        }

        /// <summary>
        /// Registers required services.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterAblyRemoteDataPublisher<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // The Ably publisher module receives only Environment.
            bootstrapper.RegisterModule(new AblyRemoteDataPublisherRegistrationModule(
                bootstrapper.Environment));
        }

        /// <summary>
        /// Registers required services.
        /// </summary>
        /// <param name="bootstrapper">C# bootstrapper.</param>
        public static void RegisterSignatures<T>(this BootstrapperBase<T> bootstrapper) where T : new()
        {
            // Like the event stream subscribers module, the signatures module takes no arguments
            // and reads no bootstrapper state.
            bootstrapper.RegisterModule(new SignaturesRegistrationModule());
        }
    }
}
