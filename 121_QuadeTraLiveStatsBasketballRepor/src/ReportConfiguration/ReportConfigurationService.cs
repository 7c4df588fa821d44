/*
 * Reads and writes per-fixture report settings as JSON through a settings repository, keyed by
 * fixture id and the report type's name. Reading falls back to a new default instance when nothing
 * is stored. Writing first reads the stored value and skips the write when the new settings are
 * equal, so defaults never get written for a fixture that has none.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportConfiguration.Configurations;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportConfiguration
{
    public class ReportConfigurationService
    {
        private readonly IReportSettingsRepository _reportingConfigurationRepository;

        /// <summary>
        /// TypeNameHandling.None keeps type metadata out of the JSON, so the target type always
        /// comes from the generic argument.
        /// </summary>
        private readonly JsonSerializerSettings _serializerSettings = new()
        {
            TypeNameHandling = TypeNameHandling.None
        };

        public ReportConfigurationService(IReportSettingsRepository reportingConfigurationRepository)
        {
            _reportingConfigurationRepository = reportingConfigurationRepository;
        }

        public void StoreSettings<T>(string fixtureId, ReportType reportType, T? configuration)
            where T : ConfigurationBase, IEquatable<T>, new()
        {
            if (configuration is null)
            {
                return;
            }

            // Settings of this type are never persisted; GetSettings returns a fresh instance for
            // it without touching the repository.
            if (typeof(T) == typeof(DefaultReportConfiguration))
            {
                return;
            }

            var currentSettings = GetSettings<T>(fixtureId, reportType);
            if (configuration.Equals(currentSettings))
            {
                return;
            }

            var settings = JsonConvert.SerializeObject(configuration, _serializerSettings);
            _reportingConfigurationRepository.Store(fixtureId, reportType.ToString(), settings);
        }

        public T GetSettings<T>(string fixtureId, ReportType reportType)
            where T : ConfigurationBase, IEquatable<T>, new()
        {
            if (typeof(T) == typeof(DefaultReportConfiguration))
            {
                return new T();
            }

            var reportSettings = _reportingConfigurationRepository.Get(fixtureId, reportType.ToString());
            if (reportSettings != null)
            {
                var configuration = JsonConvert.DeserializeObject<T>(reportSettings.Settings, _serializerSettings);
                return configuration;
            }

            return new T();
        }
    }
}
