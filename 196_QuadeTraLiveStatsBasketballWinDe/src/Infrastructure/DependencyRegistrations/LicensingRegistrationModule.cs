/*
 * Registers the licensing HTTP transport and the licensing client as container-wide singletons,
 * and builds the transport from the licensing base URL in the configuration passed to the
 * constructor. The client factory resolves that transport and asks the license repository for the
 * machine id, so ILicenseRepository must be resolvable when the client is first requested.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Licensing;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient;
using QuadeTra.LiveStats.Basketball.LocalStorage.Licenses;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    public class LicensingRegistrationModule : Module
    {
        private readonly EnvironmentConfiguration configuration;

        public LicensingRegistrationModule(EnvironmentConfiguration configuration)
        {
            this.configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder
                .Register(CreateLicensingTransport)
                .As<ILicensingHttpTransport>()
                .SingleInstance();

            builder
                .Register(CreateLicensingClient)
                .As<ILicensingClient>()
                .SingleInstance();

            base.Load(builder);
        }

        private static ILicensingClient CreateLicensingClient(IComponentContext componentContext)
        {
            var licensingHttpTransport = componentContext.Resolve<ILicensingHttpTransport>();
            // Read once, when the singleton client is first built; the client keeps that id for
            // the container's life.
            var machineId = componentContext.Resolve<ILicenseRepository>().GetMachineId();

            return new LicensingClient(licensingHttpTransport, machineId);
        }

        private ILicensingHttpTransport CreateLicensingTransport(IComponentContext componentContext)
        {
            // The URL comes from the configuration captured at construction, so the transport uses
            // it as it was then.
            return new LicensingHttpTransport(configuration.LicensingBaseUrl);
        }
    }
}
