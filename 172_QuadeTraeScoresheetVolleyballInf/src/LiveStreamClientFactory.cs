/*
 * Creates one live stream client per fixture and tags it with a user agent built from the
 * application metadata.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.eScoresheet.Volleyball.Configuration.ApplicationMetadata;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.eScoresheet.Volleyball.Infrastructure.DependencyRegistrations
{
    [ExcludeFromCodeCoverage]
    public class LiveStreamClientFactory : ILiveStreamClientFactory
    {
        private readonly IApplicationMetadata _applicationMetadata;

        public LiveStreamClientFactory(IApplicationMetadata applicationMetadata)
        {
            _applicationMetadata = applicationMetadata;
        }

        public ILiveStreamClient CreateClient(ILiveStreamConnection connection, string fixtureId)
        {
            // The id and the build version are joined by a literal "v": an id of App with build
            // 1.2.3 gives Appv1.2.3.
            var userAgent = $"{_applicationMetadata.ApplicationId}v{_applicationMetadata.VersionInfo.BuildVersion}";

            // Each call builds a new client; the factory keeps no state beyond the metadata, so
            // calls for different fixtures do not affect each other.
            return new LiveStreamClient(connection,
                30.Seconds(),
                fixtureId,
                "publish",
                userAgent,
                TimeProvider.System
            );
        }
    }
}
