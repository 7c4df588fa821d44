/*
 * Builds LiveStreamClient instances for a connection and a fixture id. Each client is given the
 * constructor's authentication timeout, the system clock and identifying arguments. The
 * application version is composed from the metadata, and the machine name is fetched on each call.
 * If the machine name can't be read, the client is still created without one instead of the call
 * failing.
 */
using System;
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    public class LiveStreamClientFactory : ILiveStreamClientFactory
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<LiveStreamClientFactory>();
        private readonly IBasketballApplicationMetadata _basketballApplicationMetadata;
        private readonly ISystemInformationProvider _systemInformationProvider;
        /// <summary>
        /// Handed unchanged to every client this factory creates.
        /// </summary>
        private readonly TimeSpan _connectionAuthenticationTimeout;

        public LiveStreamClientFactory(
            IBasketballApplicationMetadata basketballApplicationMetadata, 
            ISystemInformationProvider systemInformationProvider, 
            TimeSpan connectionAuthenticationTimeout)
        {
            _basketballApplicationMetadata = basketballApplicationMetadata;
            _systemInformationProvider = systemInformationProvider;
            _connectionAuthenticationTimeout = connectionAuthenticationTimeout;
        }

        public ILiveStreamClient CreateClient(ILiveStreamConnection connection, string fixtureId)
        {
            // The id, the letter v and the build version with no separator. An id of Scorer with
            // build 3.1.0 gives Scorerv3.1.0.
            var applicationVersion =
                $"{_basketballApplicationMetadata.ApplicationId}v{_basketballApplicationMetadata.VersionInfo.BuildVersion}";

            var connectionArgs = new InformativeConnectionArguments
            {
                ApplicationVersion = applicationVersion,
                MachineName = GetMachineName()
            };

            // Every call returns a new client. The publish path string and TimeProvider.System,
            // the real system clock, are passed as fixed arguments.
            var client = new LiveStreamClient(connection, _connectionAuthenticationTimeout, fixtureId, "v2/basketball/publish", connectionArgs, TimeProvider.System);
            return client;
        }
        
        /// <summary>
        /// Returns null when the provider returns no information, and also when it throws. The
        /// exception is logged and not rethrown, so creating a client never fails for this reason.
        /// </summary>
        private string GetMachineName()
        {
            try
            {
                var systemInfo = _systemInformationProvider.GetSystemInformation();
                return systemInfo?.DeviceName;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failed to get machine name when creating LiveStreamClient");
                return null;
            }
        }
    }
}
