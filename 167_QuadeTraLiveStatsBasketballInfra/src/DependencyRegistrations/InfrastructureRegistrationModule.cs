/*
 * Extends the base infrastructure registrations: it routes Microsoft.Extensions.Logging loggers to
 * the program's logger and gives event JSON settings a binder that can read legacy type names.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations;
using Autofac;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL.DependencyRegistrations
{
    public class InfrastructureRegistrationModule : InfrastructureRegistrationModuleBase
    {
        /// <summary>
        /// The "FLS" string is handed to the base constructor as is.
        /// </summary>
        public InfrastructureRegistrationModule(EnvironmentConfiguration configuration)
            : base(configuration, "FLS")
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            // The base registrations run first, so the generic logger registration below is added
            // after them.
            base.Load(builder);
            // The services written for Microsoft.Extensions.Logging log through the program's logger.
            builder.RegisterGeneric(typeof(MicrosoftLoggerWrapper<>)).As(typeof(Microsoft.Extensions.Logging.ILogger<>)).SingleInstance();
        }

        protected override void ApplyEventSerializerOptions(JsonSerializerSettings settings)
        {
            // The single-assembly constructor selects the Optimistic strategy. Only legacy names
            // whose renamed assembly is the events assembly are redirected, and any binder set
            // earlier is replaced.
            settings.SerializationBinder = new AltavelNamespaceSerializationBinder(typeof(GameActionEventDto).Assembly);
        }
    }
}
