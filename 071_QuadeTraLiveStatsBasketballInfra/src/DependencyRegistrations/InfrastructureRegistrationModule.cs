/*
 * Extends the shared infrastructure module. The constructor passes the configuration and the fixed
 * name "NLS" to the base class, and Load adds a generic logger registration after the base
 * registrations.
 */
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations;
using Autofac;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN.DependencyRegistrations
{
    public class InfrastructureRegistrationModule : InfrastructureRegistrationModuleBase
    {
        public InfrastructureRegistrationModule(EnvironmentConfiguration configuration)
            : base(configuration, "NLS")
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            // The base registrations run first, so the logger mapping below comes after them. In
            // Autofac, the last registration for a service is the default one.
            base.Load(builder);
            // The services written for Microsoft.Extensions.Logging log through the program's logger.
            builder.RegisterGeneric(typeof(MicrosoftLoggerWrapper<>)).As(typeof(Microsoft.Extensions.Logging.ILogger<>)).SingleInstance();
        }

        /// <summary>
        /// Left empty, so this module adds nothing to the event serializer settings.
        /// </summary>
        protected override void ApplyEventSerializerOptions(JsonSerializerSettings settings)
        {
        }
    }
}
