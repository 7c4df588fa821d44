/*
 * Builds live-stream clients that publish data for one fixture. Each client is tagged with an
 * application identifier made from the app's id and its build version.
 */
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Infrastructure;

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
        const string streamType = "publish";
        // With an id "App" and build version "1.2.3", the identifier is "Appv1.2.3"; the literal
        // "v" joins the two parts.
        var applicationId = $"{_applicationMetadata.ApplicationId}v{_applicationMetadata.VersionInfo.BuildVersion}";
        return new LiveStreamClient(
            connection,
            30.Seconds(),
            fixtureId,
            streamType,
            applicationId,
            TimeProvider.System);
    }
}
