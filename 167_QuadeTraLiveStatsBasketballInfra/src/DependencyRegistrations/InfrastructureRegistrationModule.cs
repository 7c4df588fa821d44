using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL.DependencyRegistrations
{
    public class InfrastructureRegistrationModule : InfrastructureRegistrationModuleBase
    {
        public InfrastructureRegistrationModule(EnvironmentConfiguration configuration)
            : base(configuration, "FLS")
        {
        }

        protected override void ApplyEventSerializerOptions(JsonSerializerSettings settings)
        {
            settings.SerializationBinder = new AltavelNamespaceSerializationBinder(typeof(GameActionEventDto).Assembly);
        }
    }
}
