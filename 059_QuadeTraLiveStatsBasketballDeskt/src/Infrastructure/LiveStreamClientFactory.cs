/*
 * Creates a live-stream client for a given connection and fixture. The client publishes on the
 * v2/basketball/publish route and uses the authentication timeout and time provider given to the
 * constructor. Each client also carries informative arguments: an application version string and
 * the device name taken from the system information provider. A failure to read the device name
 * does not stop client creation.
 */
using System;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure
{
    public class LiveStreamClientFactory : ILiveStreamClientFactory
    {
        private readonly IApplicationMetadata _applicationMetadata;
        private readonly ISystemInformationProvider _systemInformationProvider;
        private readonly TimeSpan _connectionAuthenticationTimeout;
        private readonly TimeProvider _timeProvider;
        private static readonly ILogger _logger = LoggerManager.GetLogger<LiveStreamClientFactory>();

        public LiveStreamClientFactory(IApplicationMetadata applicationMetadata, ISystemInformationProvider systemInformationProvider, TimeSpan connectionAuthenticationTimeout, TimeProvider timeProvider)
        {
            _applicationMetadata = applicationMetadata;
            _systemInformationProvider = systemInformationProvider;
            _connectionAuthenticationTimeout = connectionAuthenticationTimeout;
            _timeProvider = timeProvider;
        }

        public ILiveStreamClient CreateClient(ILiveStreamConnection connection, string fixtureId)
        {
            // ApplicationId and build version are joined by a literal v, so an id X with build
            // version Y gives XvY.
            var applicationVersion = $"{_applicationMetadata.ApplicationId}v{_applicationMetadata.VersionInfo.BuildVersion}";

            return new LiveStreamClient(connection,
                                       _connectionAuthenticationTimeout,
                                        fixtureId,
                                        "v2/basketball/publish",
                                        new InformativeConnectionArguments
                                        {
                                            ApplicationVersion = applicationVersion,
                                            MachineName = GetMachineName()
                                        }, _timeProvider);
        }

        private string GetMachineName()
        {
            try
            {
                // The null-conditional operator gives a null device name when no system
                // information is returned.
                return _systemInformationProvider.GetSystemInformation()?.DeviceName;
            }
            catch (Exception ex)
            {
                // A failure while reading the device name is logged and becomes null, so the
                // client is still created, just without a machine name.
                _logger.Error(ex, $"Failed to get machine name when creating {nameof(LiveStreamClient)}");
                return null;
            }
        }
    }
}
