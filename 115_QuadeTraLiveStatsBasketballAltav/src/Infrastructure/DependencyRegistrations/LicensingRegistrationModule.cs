/*
 * Wires licensing into the container with two parts. One is an HTTP transport built from the
 * configured licensing base URL. The other is a client that combines that transport with the
 * machine id read from the license repository. Both are single instances, so the machine id is
 * read once, when the client is first resolved.
 */
using Autofac;
using Autofac.Core;
using QuadeTra.LiveStats.Basketball.Altavel.Configuration;
using QuadeTra.LiveStats.Basketball.Altavel.Licensing;
using QuadeTra.LiveStats.Basketball.Altavel.Licensing.RestClient;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Licenses;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    public class LicensingRegistrationModule : Module
    {
        private readonly EnvironmentConfig configuration;

        public LicensingRegistrationModule(EnvironmentConfig configuration)
        {
            this.configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(CreateLicensingTransport)
                .As<ILicensingHttpTransport>()
                .SingleInstance();
            builder.Register(CreateLicensingClient)
                .As<ILicensingClient>()
                .SingleInstance();

            base.Load(builder);
        }

        /// <summary>
        /// The repository is resolved from the container, so an ILicenseRepository must be
        /// registered elsewhere before the client is first requested. The transport comes from the
        /// registration above.
        /// </summary>
        private ILicensingClient CreateLicensingClient(IComponentContext componentContext)
        {
            ILicensingHttpTransport licensingTransport =
                componentContext.Resolve<ILicensingHttpTransport>();
            string machineId = componentContext.Resolve<ILicenseRepository>().GetMachineId();
            return new LicensingClient(licensingTransport, machineId);
        }

        private ILicensingHttpTransport CreateLicensingTransport(IComponentContext componentContext)
        {
            return new LicensingHttpTransport(configuration.LicensingBaseUrl);
        }
    }
}
