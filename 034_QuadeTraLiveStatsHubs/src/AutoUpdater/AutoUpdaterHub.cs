/*
 * Lets hub clients ask whether auto-update is enabled, query the version on offer, and start an
 * update. Update sets the pending exit code before awaiting the updater, and restores it if
 * anything throws. Any error is then turned into a hub failure carrying the exception message.
 * GetAvailableVersion maps the updater's result into the hub's VersionDetails model.
 */
using QuadeTra.LiveStats.AutoUpdater.Client;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Hubs.AutoUpdater.Models;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Hubs.AutoUpdater;

public class AutoUpdaterHub : Hub
{
    private readonly ILogger<AutoUpdaterHub> _logger;
    private readonly ILiveStatsEnvironment _environment;
    private readonly IApplicationMetadata _applicationMetadata;
    private readonly IAutoUpdater _autoUpdater;
    private readonly IApplicationExitManager _applicationExitManager;

    public AutoUpdaterHub(
        ILogger<AutoUpdaterHub> logger,
        ILiveStatsEnvironment environment,
        IApplicationMetadata applicationMetadata,
        IAutoUpdater autoUpdater,
        IApplicationExitManager applicationExitManager)
    {
        _logger = logger;
        _environment = environment;
        _applicationMetadata = applicationMetadata;
        _autoUpdater = autoUpdater;
        _applicationExitManager = applicationExitManager;
    }

    public Task<bool> IsAutoUpdaterEnabled(RequestMetadata requestMetadata)
    {
        return Task.FromResult(_environment.Configuration.IsAutoUpdaterEnabled);
    }

    public async Task Update(RequestMetadata requestMetadata)
    {
        try
        {
            // The exit code is set before the update starts so it is already in place if the
            // update goes ahead; the catch below resets it on any failure.
            _applicationExitManager.SetExitCode(ExitCode.UpdateInstalling);

            await _autoUpdater.Update(CancellationToken.None).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _applicationExitManager.ResetExitCode();
            _logger.LogError(ex, "Error while launching auto updater.");
            throw HubHelper.Failure(ex.Message);
        }
    }

    public async Task<Models.VersionDetails> GetAvailableVersion(RequestMetadata requestMetadata)
    {
        var versionDetails = await _autoUpdater.GetAvailableVersion().ConfigureAwait(false);

        // Without version information the client receives an empty model, so IsUpdateAvailable is
        // false and AvailableVersion is null.
        if (versionDetails == null)
        {
            return new Models.VersionDetails();
        }

        // An update counts as available whenever the running build version differs from the
        // offered version, not only when the offer is newer.
        return new Models.VersionDetails
        {
            AvailableVersion = versionDetails.ReleaseVersion,
            IsUpdateAvailable = _applicationMetadata.VersionInfo.BuildVersion != versionDetails.Version,
            PackageSizeBytes = versionDetails.PackageSizeBytes,
            IsMandatory = versionDetails.IsMandatory,
            IsDataCleardownRequired = versionDetails.IsDataCleardownRequired,
            ForceUpdateAfter = versionDetails.ForceUpdateAfter
        };
    }
}
