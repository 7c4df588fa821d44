using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.DesktopBase.Modules
{
    /// <summary>
    ///     Registration module for Live Stats environments.
    /// </summary>
    /// <typeparam name="T">The platform supported by the Live Stats environment.</typeparam>
    [ExcludeFromCodeCoverage]
    public sealed class LiveStatsEnvironmentRegistrationModule<T> : Module where T : new()
    {
        /// <summary>
        /// The three values come from the caller and are registered as they are; the module never
        /// builds them itself.
        /// </summary>
        private readonly IApplicationMetadata _applicationMetadata;

        private readonly EnvironmentConfiguration _configuration;

        private readonly LiveStatsEnvironment<T> _environment;

        /// <summary>
        ///     Creates a new instance of <see cref="LiveStatsEnvironmentRegistrationModule{T}" />.
        /// </summary>
        /// <param name="applicationMetadata">Metadata for the LiveStats Client application the module is being registered within.</param>
        /// <param name="configuration">Configuration for the LiveStats environment the module is being registered within.</param>
        /// <param name="environment">The LiveStats environment the module is being registered within.</param>
        public LiveStatsEnvironmentRegistrationModule(IApplicationMetadata applicationMetadata,
                                                      EnvironmentConfiguration configuration,
                                                      LiveStatsEnvironment<T> environment)
        {
            _applicationMetadata = applicationMetadata;
            _configuration = configuration;
            _environment = environment;
        }

        /// <summary>
        ///     Adds registrations to the container builder based on what's provided within the environment instance and module.
        /// </summary>
        /// <param name="builder">
        ///     The container builder to apply registrations
        ///     to.
        /// </param>
        protected override void Load(ContainerBuilder builder)
        {
            // Registered as instances, so the container hands out these same objects and does not
            // dispose them.
            builder.RegisterInstance(_configuration).AsSelf();
            builder.RegisterInstance(_environment.Details).AsSelf();
            // Registered as self and as all its interfaces so it can be injected through any
            // abstraction it implements.
            builder.RegisterInstance(_environment).AsSelf().AsImplementedInterfaces();
            // Only interfaces are exposed; the concrete metadata type cannot be resolved directly.
            builder.RegisterInstance(_applicationMetadata).AsImplementedInterfaces();

            base.Load(builder);
        }
    }
}
