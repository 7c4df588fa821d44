/*
 * Each call builds a new LiveStreamClient from the given connection and fixture id, plus values
 * read from the injected configuration, application metadata and time provider; nothing is cached
 * between calls. The machine name lookup is guarded, so a failing system information provider
 * gives a null machine name and an error log rather than a failed client creation.
 */
using System;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Football.DesktopApp.Infrastructure
{
    /// <summary>
    /// Creates the data-warehouse live stream client of a football fixture on the shared
    /// connection, telling the warehouse which application and machine send the stream.
    /// </summary>
    public sealed class LiveStreamClientFactory : ILiveStreamClientFactory
    {
        /// <summary>
        /// One static logger, shared by all instances.
        /// </summary>
        private static readonly ILogger _logger = LoggerManager.GetLogger<LiveStreamClientFactory>();

        private readonly IApplicationMetadata _applicationMetadata;
        private readonly ISystemInformationProvider _systemInformationProvider;
        private readonly EnvironmentConfiguration _configuration;
        private readonly TimeProvider _timeProvider;

        public LiveStreamClientFactory(IApplicationMetadata applicationMetadata, ISystemInformationProvider systemInformationProvider,
            EnvironmentConfiguration configuration, TimeProvider timeProvider)
        {
            _applicationMetadata = applicationMetadata;
            _systemInformationProvider = systemInformationProvider;
            _configuration = configuration;
            _timeProvider = timeProvider;
        }

        public ILiveStreamClient CreateClient(ILiveStreamConnection connection, string fixtureId)
        {
            // The version string joins the application id and build version with a "v"; for
            // example, id "App" with build "1.2.3" gives "Appv1.2.3". The publish path is fixed,
            // and the authentication timeout comes from the environment configuration.
            return new LiveStreamClient(connection,
                _configuration.StatsEngineAuthenticationTimeout,
                fixtureId,
                "v2/football/publish",
                new InformativeConnectionArguments
                {
                    ApplicationVersion = $"{_applicationMetadata.ApplicationId}v{_applicationMetadata.VersionInfo.BuildVersion}",
                    MachineName = GetMachineName()
                },
                _timeProvider);
        }

        private string GetMachineName()
        {
            try
            {
                // A null system information object gives a null name through the null-conditional
                // access instead of an exception.
                return _systemInformationProvider.GetSystemInformation()?.DeviceName;
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the client is still created, just
                // without a machine name.
                _logger.Error(ex, $"Failed to get machine name when creating {nameof(LiveStreamClient)}");
                return null;
            }
        }
    }
}
