/*
 * Manages the local ScoreConnectIII Windows service and queries its HTTP API. Status checks and
 * starts first stop any legacy ScoreConnect services that can stop. They then look up the current
 * service by name and map its state to NotInstalled, Running or NotRunning. Start and stop share
 * one retry loop whose wait and attempt count come from InitializeSettings. API calls append a
 * fixed path to the caller's base address, fetch it and deserialize the JSON, logging and
 * rethrowing failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.ServiceProcess;
using System.Threading.Tasks;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Exceptions.ZalviMex;
using QuadeTra.Logging;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers
{
    public class ScoreConnectInstallationController : IScoreConnectInstallationController
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<ScoreConnectInstallationController>();

        private readonly IHttpClientFactory _httpClientFactory;

        /// <summary>
        /// Both stay 0 until InitializeSettings runs; with 0 the retry loop makes one attempt with
        /// no wait.
        /// </summary>
        private int _scoreConnectServiceStartStopRetryWaitTime;
        private int _scoreConnectStartStopServiceRetryTimes;
        private const string ScoreConnectServiceName = "ScoreConnectIII";
        private const string ScoreConnectConfigUrl = "api/configuration/";
        private const string ScoreConnectCheckStatusUrl = "get-status";
        private const string ScoreConnectGetCurrentConfigurationsUrl = "get-current-configuration-extended";

        /// <summary>
        /// Older service names, matched case-insensitively, that are stopped before any status
        /// check or start.
        /// </summary>
        private readonly List<string> _legacyScoreConnectServices = new List<string>
        {
            "ScoreConnectII",
            "ScoreConnect"
        };

        public ScoreConnectInstallationController(IHttpClientFactory httpClientFactory)
        {
            _httpClientFactory = httpClientFactory;
        }

        public void InitializeSettings(ScoreConnectInstallationSettings settings)
        {
            _scoreConnectServiceStartStopRetryWaitTime = settings.ScoreConnectServiceStartRetryWaitTime;
            _scoreConnectStartStopServiceRetryTimes = settings.ScoreConnectStartServiceRetryTimes;
        }

        /// <summary>
        /// Has a side effect: any legacy ScoreConnect service that can stop is stopped before the
        /// status is read.
        /// </summary>
        public async Task<ScoreConnectInstallationStatus> CheckInstallationStatus()
        {
            Logger.Info("Checking ScoreConnect Installation Status");

            await StopServices(_legacyScoreConnectServices);

            var service = GetService(ScoreConnectServiceName);

            return GetServiceStatus(service);
        }

        public async Task<ScoreConnectStatus> GetScoreConnectStatus(string ipAddress)
        {
            var json = await GetHttpCommand($"{ipAddress}{ScoreConnectConfigUrl}{ScoreConnectCheckStatusUrl}");
            try
            {
                // Deserialization errors are logged and rethrown here; HTTP errors were already
                // logged inside GetHttpCommand.
                return JsonConvert.DeserializeObject<ScoreConnectStatus>(json);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Error trying to deserialize, {nameof(this.GetScoreConnectStatus)}()");
                throw;
            }
        }

        public async Task<SelectedScoreConnectConfigurations> GetSelectedScoreConnectConfigurations(string ipAddress)
        {
            var json = await GetHttpCommand($"{ipAddress}{ScoreConnectConfigUrl}{ScoreConnectGetCurrentConfigurationsUrl}");
            try
            {
                return JsonConvert.DeserializeObject<SelectedScoreConnectConfigurations>(json);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error trying to deserialize, GetCurrentScoreConnectConfigurations()");
                throw;
            }
        }

        /// <summary>
        /// Returns false without acting when the service is not installed or already running;
        /// otherwise returns true only if the retry loop ends with it Running.
        /// </summary>
        public async Task<bool> StartScoreConnectService()
        {
            await StopServices(_legacyScoreConnectServices);

            var service = GetService(ScoreConnectServiceName);

            if (GetServiceStatus(service) != ScoreConnectInstallationStatus.NotRunning)
            {
                return false;
            }

            var started = await ChangeServiceStatus(service, ServiceControllerStatus.Running);

            return started == ScoreConnectInstallationStatus.Running;
        }

        private async Task StopServices(List<string> names)
        {
            var services = ServiceController.GetServices().Where(x => names.Any(y => y.Equals(x.ServiceName, StringComparison.OrdinalIgnoreCase)) && x.CanStop);

            if (!services.Any())
            {
                return;
            }

            // A failure to stop one service is logged and the loop moves on to the next.
            foreach (var service in services)
            {
                try
                {
                    await ChangeServiceStatus(service,ServiceControllerStatus.Stopped);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, $"Error trying to stop legacy score connect services, {nameof(this.CheckInstallationStatus)}()");
                }
            }
        }

        /// <summary>
        /// Maps the desired state to Stop or Start; any other state just reports the current
        /// status. The loop body runs at least once and ends when the desired state is reached or
        /// the attempts are used up. For example, 3 attempts at 2000 ms give at most about 6
        /// seconds. The result is the mapped status, so a reached Stopped reads as NotRunning.
        /// </summary>
        private async Task<ScoreConnectInstallationStatus> ChangeServiceStatus(ServiceController service, ServiceControllerStatus desiredStatus)
        {
            Action statusAction;
            switch (desiredStatus)
            {
                case ServiceControllerStatus.Stopped:
                    statusAction = service.Stop;
                    break;
                case ServiceControllerStatus.Running:
                    statusAction = service.Start;
                    break;
                default:
                    return GetServiceStatus(service);
            }

            int retryCount = 0;
            ScoreConnectInstallationStatus status;
            do
            {
                // While a start or stop is still pending, the command is not issued again; the
                // loop only waits and re-reads.
                if (service.Status != ServiceControllerStatus.StartPending && service.Status != ServiceControllerStatus.StopPending)
                {
                    statusAction();
                }
                await Task.Delay(_scoreConnectServiceStartStopRetryWaitTime);

                service.Refresh();
                status = GetServiceStatus(service);

                retryCount++;

            } while (service.Status != desiredStatus && retryCount < _scoreConnectStartStopServiceRetryTimes);

            return status;
        }

        /// <summary>
        /// Null means no service of that name was found; every non-Running state, including pending
        /// and paused ones, counts as NotRunning.
        /// </summary>
        private ScoreConnectInstallationStatus GetServiceStatus(ServiceController service)
        {

            if (service == null)
            {
                return ScoreConnectInstallationStatus.NotInstalled;
            }

            return service.Status == ServiceControllerStatus.Running ? ScoreConnectInstallationStatus.Running :
                ScoreConnectInstallationStatus.NotRunning;
        }
        
        /// <summary>
        /// Returns null when no service matches, which GetServiceStatus reports as NotInstalled.
        /// </summary>
        private ServiceController GetService(string serviceName)
        {
            return ServiceController.GetServices()
                .FirstOrDefault(s => string.Equals(s.ServiceName, serviceName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Takes a fresh client from the factory per call. A non-success status becomes
        /// ScoreConnectNotConnectedException; that exception and any transport error are logged and
        /// rethrown to the caller.
        /// </summary>
        private async Task<string> GetHttpCommand(string url)
        {
            try
            {
                var client = this._httpClientFactory.CreateClient();
                var response = await client.GetAsync($"{url}");

                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                throw new ScoreConnectNotConnectedException("There was a problem trying to connect to ScoreConnect Api");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Score connect api problem");
                throw;
            }
        }
    }
}
