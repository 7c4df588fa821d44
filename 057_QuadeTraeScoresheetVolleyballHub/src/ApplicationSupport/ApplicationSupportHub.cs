/*
 * Exposes application-support operations to SignalR clients: language settings, startup config,
 * power supply and machine details, revealing a file in Windows Explorer, and system checks for a
 * fixture. Each call hands its work to IApplicationSupportHandler or ISystemChecksHandler. The
 * language and startup-config calls log any exception and rethrow it as a HubHelper.Failure with a
 * localized UiResources message and the original exception passed along. The power-supply and
 * machine-specification calls log and rethrow the original exception unchanged. Push notifications
 * to the same client interface come from ApplicationSupportHubBroadcaster, not from this hub.
 */
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Hubs.ApplicationSupport;
using System.Runtime.InteropServices;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.ApplicationSupport;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Resources;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using QuadeTra.LiveStats.PreMatchTests;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.ApplicationSupport
{
    public class ApplicationSupportHub : Hub<IApplicationSupportHubClient>
    {
        private readonly ILogger<ApplicationSupportHub> _logger;
        private readonly IApplicationSupportHandler _applicationSupportHandler;
        private readonly ISystemChecksHandler _systemChecksHandler;

        public ApplicationSupportHub(
            ILogger<ApplicationSupportHub> logger,
            IApplicationSupportHandler applicationSupportHandler,
            ISystemChecksHandler systemChecksHandler
            )
        {
            _logger = logger;
            _applicationSupportHandler = applicationSupportHandler;
            _systemChecksHandler = systemChecksHandler;
        }

        /// <summary>
        /// The requestMetadata argument is not read, and the nullable result from the handler is
        /// returned as is.
        /// </summary>
        public ApplicationLanguageSettings? GetApplicationLanguageSettings(RequestMetadata requestMetadata)
        {
            try
            {
                return _applicationSupportHandler.GetApplicationLanguageSettings();
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Failed to get language settings.");
                throw HubHelper.Failure(UiResources.Support_CouldntRetrieveLanguageSettings, e);
            }
        }

        /// <summary>
        /// Both languages are nullable and are forwarded unchanged, so how a null value is handled
        /// is left to the handler.
        /// </summary>
        public void UpdateApplicationLanguageSettings(
            RequestMetadata requestMetadata,
            LanguageDto? userInterfaceLanguage,
            LanguageDto? reportsLanguage
        )
        {
            try
            {
                _applicationSupportHandler.UpdateApplicationLanguageSettings(
                    userInterfaceLanguage,
                    reportsLanguage
                );
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Error while updating language settings.");
                throw HubHelper.Failure(UiResources.Support_CouldntUpdateLanguageSettings, e);
            }
        }

        public void ShowFileInFolder(RequestMetadata requestMetadata, string filePath)
        {
            // The platform check comes before any path work, so on Linux or macOS the caller gets
            // NotSupportedException and no process is started.
            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                throw new System.NotSupportedException("Operation is not supported in non-Windows platforms.");
            }

            // Double quotes are stripped because the path is wrapped in quotes inside the Explorer
            // argument, and a stray quote would end that quoted span early. A null path stays
            // null.
            var safeFilePath = filePath?.Replace("\"", string.Empty);
            // GetFullPath resolves a relative path against the process's current directory, so
            // 'reports\a.pdf' becomes '<current dir>\reports\a.pdf'. Null or empty input skips
            // this step, because GetFullPath throws on both.
            if (!string.IsNullOrEmpty(safeFilePath))
            {
                safeFilePath = System.IO.Path.GetFullPath(safeFilePath);
            }
            // The /select switch makes Explorer open the containing folder with the file
            // highlighted. The started process is neither awaited nor tracked.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("explorer.exe", $"/select, \"{safeFilePath}\""));
        }

        public UiAggregation.ApplicationSupport.Models.ApplicationLoadConfig? GetApplicationStartupConfig(RequestMetadata requestMetadata)
        {
            try
            {
                return _applicationSupportHandler.GetApplicationLoadConfig();
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Failed to get startup config.");
                throw HubHelper.Failure(UiResources.Support_CouldntRetrieveStartupConfig, e);
            }
        }

        public PowerSupplyStatus GetPowerSupplyStatus(RequestMetadata requestMetadata)
        {
            try
            {
                return _applicationSupportHandler.GetPowerSupplyStatus();
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Failed to get power supply status.");
                // Unlike the language and startup-config calls, this rethrows the original
                // exception with its stack trace instead of wrapping it in a localized failure.
                throw;
            }
        }

        public MachineSpecification? GetMachineSpecification(RequestMetadata requestMetadata)
        {
            try
            {
                return _applicationSupportHandler.GetMachineSpecification();
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Failed to get machine specification.");
                throw;
            }
        }

        /// <summary>
        /// The system-check calls have no try/catch here, so any handler exception reaches the
        /// SignalR caller as it is.
        /// </summary>
        public Test[]? GetSystemChecks(RequestMetadata requestMetadata, string fixtureId)
        {
            return _systemChecksHandler.GetSystemChecks(fixtureId);
        }

        public void CancelSystemChecksRun(RequestMetadata requestMetadata, string fixtureId)
        {
            _systemChecksHandler.CancelSystemChecksRun(fixtureId);
        }

        public async Task RunSystemChecks(RequestMetadata requestMetadata, string fixtureId)
        {
            // The request's CorrelationId is passed to the handler along with the fixture id, and
            // this hub method finishes only when the handler's run task completes.
            await _systemChecksHandler.RunSystemChecks(fixtureId, requestMetadata.CorrelationId);
        }

        public Task SendSystemChecks(RequestMetadata requestMetadata, string fixtureId, string internetType)
        {
            return Task.CompletedTask;
        }
    }
}
