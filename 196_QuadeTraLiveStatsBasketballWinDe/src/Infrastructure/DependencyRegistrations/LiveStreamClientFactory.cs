/*
 * Creates basketball live stream clients for a connection and a fixture id, and attaches
 * connection arguments that carry an application version string and the machine's device name. The
 * metadata, system information provider and authentication timeout are fixed for each factory. The
 * machine name is looked up again on every call and may be null.
 */
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.Configuration.Application;
using System;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    public class LiveStreamClientFactory : ILiveStreamClientFactory
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<LiveStreamClientFactory>();
        private readonly IApplicationMetadata applicationMetadata;
        private readonly ISystemInformationProvider systemInformationProvider;
        private readonly TimeSpan connectionAuthenticationTimeout;

        public LiveStreamClientFactory(
            IApplicationMetadata applicationMetadata, 
            ISystemInformationProvider systemInformationProvider,
            TimeSpan connectionAuthenticationTimeout)
        {
            this.applicationMetadata = applicationMetadata;
            this.systemInformationProvider = systemInformationProvider;
            this.connectionAuthenticationTimeout = connectionAuthenticationTimeout;
        }

        public ILiveStreamClient CreateClient(ILiveStreamConnection connection, string fixtureId)
        {
            // The application id, a literal "v" and the build version are joined; for example, id
            // "Stats" with build "1.2.3" gives "Statsv1.2.3".
            var applicationVersion = applicationMetadata.ApplicationId + "v" + applicationMetadata.VersionInfo.BuildVersion;
            var connectionArguments = new InformativeConnectionArguments
            {
                ApplicationVersion = applicationVersion,
                MachineName = GetMachineName()
            };

            // Each call builds a new client and the factory keeps no reference to it.
            return new LiveStreamClient(connection, connectionAuthenticationTimeout, fixtureId, "basketball", connectionArguments, TimeProvider.System);
        }

        /// <summary>
        /// Any exception from reading system information is logged and turned into null, so client
        /// creation still goes ahead. A null system information object also gives null through the
        /// null-conditional access.
        /// </summary>
        private string GetMachineName()
        {
            try
            {
                return systemInformationProvider.GetSystemInformation()?.DeviceName;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failed to get machine name when creating LiveStreamClient");
                return null;
            }
        }
    }
}
