/*
 * Registers licensing: a client for the remote licensing service, a local license repository, a
 * license deserializer and the license service. As soon as the license service is created, it
 * starts refreshing the active license in the background. The client factory resolves
 * IMachineIdProvider, so a registration for it must be in the same container.
 */
using Autofac;
using Autofac.Core;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.Licensing.Services;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.License;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Licensing.Clients;
using QuadeTra.LiveStats.Licensing.DataContracts;
using QuadeTra.LiveStats.Licensing.Services;
using QuadeTra.LiveStats.Utils.Extensions;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace QuadeTra.eScoresheet.Volleyball.Infrastructure.DependencyRegistrations
{
    [ExcludeFromCodeCoverage]
    public class LicenseRegistrationModule : Module
    {
        private readonly LiveStatsEnvironment _environment;

        public LicenseRegistrationModule(LiveStatsEnvironment environment)
        {
            _environment = environment;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(LicensingClient)
                .As<ILicensingClient>()
                .SingleInstance();

            builder.Register(LicenseRepository)
                .As<ILicenseRepository>()
                .SingleInstance();


            builder.RegisterType<LicenseDeserializer<LicenseBase>>()
                .AsImplementedInterfaces();

            builder.RegisterType<LicenseService>()
                .As<ILicenseService>()
                .SingleInstance()
                .OnActivated(OnLicenseServiceActivated);


            base.Load(builder);
        }

        private ILicensingClient LicensingClient(IComponentContext componentContext)
        {
            // The machine id is read once, when the singleton client is built, and stays fixed for
            // the client's life.
            var machineId = componentContext.Resolve<IMachineIdProvider>().GetMachineId();

            // LicensingBaseUrl must be an absolute URI, or the Uri constructor throws while the
            // client is being resolved.
            return new LicensingClient(new Uri(_environment.Configuration.LicensingBaseUrl), _environment.ApplicationMetadata.ApplicationId, machineId, 30.Seconds());
        }

        private ILicenseRepository LicenseRepository(IComponentContext componentContext)
        {
            return new LicenseRepository(_environment.Configuration.LicenseStoreDatabaseName);
        }

        /// <summary>
        /// Runs once, because LicenseService is a singleton. The refresh is started on the thread
        /// pool and not awaited, so resolving the service returns at once and callers may use it
        /// before the refresh ends.
        /// </summary>
        private void OnLicenseServiceActivated(IActivatedEventArgs<LicenseService> args)
        {
            var licensingService = args.Instance;

            Task.Run(async () =>
            {
                await licensingService.RefreshActiveLicense(true);
            });
        }

    }
}
