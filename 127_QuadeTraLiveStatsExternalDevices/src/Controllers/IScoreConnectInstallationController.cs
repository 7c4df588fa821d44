using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers
{
    /// <summary>
    /// Checks, starts and configures the ScoreConnect bridge service before a scoreboard link is
    /// made.
    /// </summary>
    public interface IScoreConnectInstallationController
    {
        /// <summary>
        /// Checks the status of the ScoreConnect installation
        /// </summary>
        Task<ScoreConnectInstallationStatus> CheckInstallationStatus();

        /// <summary>
        /// Start the ScoreConnect service
        /// </summary>
        Task<bool> StartScoreConnectService();

        /// <summary>
        /// Gets the ScoreConnect configurations
        /// </summary>
        Task<ScoreConnectStatus> GetScoreConnectStatus(string ipAddress);

        /// <summary>
        /// Gets the selected ScoreConnet configurations
        /// </summary>
        Task<SelectedScoreConnectConfigurations> GetSelectedScoreConnectConfigurations(string ipAddress);

        /// <summary>
        /// Set the ScoreConnect settings as per the selected device
        /// </summary>
        void InitializeSettings(ScoreConnectInstallationSettings settings);
    }
}
