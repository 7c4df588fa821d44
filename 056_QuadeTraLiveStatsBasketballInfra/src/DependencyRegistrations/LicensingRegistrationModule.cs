/*
 * Registers the licensing HTTP transport and the licensing client as singletons. The client is
 * built from the resolved transport and from a machine id read from the licence repository.
 * Because the client is a singleton, the machine id is read only once, when the client is first
 * resolved.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Licensing;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient;
using QuadeTra.LiveStats.Basketball.LocalStorage.Licenses;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    internal class LicensingRegistrationModule : Module
    {
        private readonly EnvironmentConfiguration _configuration;

        public LicensingRegistrationModule(EnvironmentConfiguration configuration)
        {
            _configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(CreateLicensingTransport).As<ILicensingHttpTransport>().SingleInstance();

            builder.Register(CreateLicensingClient).As<ILicensingClient>().SingleInstance();

            base.Load(builder);
        }

        private static ILicensingClient CreateLicensingClient(IComponentContext componentContext)
        {
            // This resolves the transport registered just above, so both share one instance.
            var transport = componentContext.Resolve<ILicensingHttpTransport>();
            var repository = componentContext.Resolve<ILicenseRepository>();
            // Read only once per container; a machine id changed later in the repository won't
            // reach this client.
            var machineId = repository.GetMachineId();

            var client = new LicensingClient(transport, machineId);

            return client;
        }

        private ILicensingHttpTransport CreateLicensingTransport(IComponentContext componentContext)
        {
            // The base URL is taken from the environment configuration once, when the transport is
            // first built.
            var licensingTransport = new LicensingHttpTransport(_configuration.LicensingBaseUrl);

            return licensingTransport;
        }
    }
}
