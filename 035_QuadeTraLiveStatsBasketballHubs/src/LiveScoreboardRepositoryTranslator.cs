/*
 * Maps scoreboard integration values between the external-device controller models and the hub's
 * ScoreboardInterface.Model types. Only the interface type is mapped both ways; every other
 * mapping goes toward the hub. Enum mappings pair members by name in switch expressions and throw
 * ArgumentOutOfRangeException for any value without an arm, so a member added on either side needs
 * an arm here. Object mappings copy fields, and the status mapping calls other overloads. Of the
 * reference-type inputs, only the configuration selection and nested-data mappings accept null.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs
{
    using System;
    using System.Linq;

    using ScoreboardInterface.Model;

    internal static class LiveScoreboardRepositoryTranslator
    {
        /// <summary>
        /// Converts a hub interface type to the controller model. Together with the next method,
        /// the three known members round-trip unchanged.
        /// </summary>
        public static ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreboardInterfaceType ToExternalModel(this ScoreboardInterface.Model.ScoreboardInterfaceType type)
        {
            return type switch
            {
                ScoreboardInterface.Model.ScoreboardInterfaceType.ZalviMexCloud  => ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreboardInterfaceType.ZalviMexCloud,
                ScoreboardInterface.Model.ScoreboardInterfaceType.ZalviMexNetwork => ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreboardInterfaceType.ZalviMexNetwork,
                ScoreboardInterface.Model.ScoreboardInterfaceType.ZalviMexUsb => ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreboardInterfaceType.ZalviMexUsb,
                _ => throw new ArgumentOutOfRangeException(nameof(type), "Not expected ScoreboardInterfaceType type.")
            };
        }

        /// <summary>
        /// Inverse of ToExternalModel. An integer cast to the enum with no named member reaches the
        /// discard arm and throws.
        /// </summary>
        public static ScoreboardInterface.Model.ScoreboardInterfaceType ToHubModel(this ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreboardInterfaceType connectionStatus)
        {
            return connectionStatus switch
            {
                ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreboardInterfaceType.ZalviMexCloud => ScoreboardInterface.Model.ScoreboardInterfaceType.ZalviMexCloud,
                ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreboardInterfaceType.ZalviMexNetwork => ScoreboardInterface.Model.ScoreboardInterfaceType.ZalviMexNetwork,
                ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreboardInterfaceType.ZalviMexUsb => ScoreboardInterface.Model.ScoreboardInterfaceType.ZalviMexUsb,
                _ => throw new ArgumentOutOfRangeException(nameof(connectionStatus), "Not expected ScoreboardInterfaceType type.")
            };
        }

        /// <summary>
        /// Maps connection state one to one, e.g. Connecting stays Connecting. An unknown value
        /// throws rather than falling back to Disconnected.
        /// </summary>
        public static ScoreboardInterface.Model.ConnectionStatus ToHubModel(this ExternalDevices.ScoreboardIntegration.Controllers.Models.ConnectionStatus connectionStatus)
        {
            return connectionStatus switch
            {
                ExternalDevices.ScoreboardIntegration.Controllers.Models.ConnectionStatus.Connected => ScoreboardInterface.Model.ConnectionStatus.Connected,
                ExternalDevices.ScoreboardIntegration.Controllers.Models.ConnectionStatus.Connecting => ScoreboardInterface.Model.ConnectionStatus.Connecting,
                ExternalDevices.ScoreboardIntegration.Controllers.Models.ConnectionStatus.Disconnected => ScoreboardInterface.Model.ConnectionStatus.Disconnected,
                _ => throw new ArgumentOutOfRangeException(nameof(connectionStatus), "Not expected ConnectionStatus type.")
            };
        }

        /// <summary>
        /// The return type is nullable, yet every arm yields a value or throws, so this overload
        /// never returns null. Its input is the LocalStorage clock type, not a controller model.
        /// </summary>
        public static ClockType? ToHubModel(this LocalStorage.ClockType value)
        {
            return value switch
            {
                LocalStorage.ClockType.Local  => ClockType.Local,
                LocalStorage.ClockType.Cloud  => ClockType.Cloud,
                LocalStorage.ClockType.Manual => ClockType.Manual,
                _ => throw new ArgumentOutOfRangeException(nameof(value), "Not expected clock type."),
            };
        }

        /// <summary>
        /// Maps each of the four installation states by name; anything else throws.
        /// </summary>
        public static ScoreConnectInstallationStatus ToHubModel(this ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreConnectInstallationStatus value)
        {
            return value switch
            {
                ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreConnectInstallationStatus.Installed => ScoreConnectInstallationStatus.Installed,
                ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreConnectInstallationStatus.NotInstalled => ScoreConnectInstallationStatus.NotInstalled,
                ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreConnectInstallationStatus.Running => ScoreConnectInstallationStatus.Running,
                ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreConnectInstallationStatus.NotRunning => ScoreConnectInstallationStatus.NotRunning,
                _ => throw new ArgumentOutOfRangeException(nameof(value), "Not expected ScoreConnectInstallationStatus type."),
            };
        }

        /// <summary>
        /// Builds a new list holding a hub item for each configuration item, with the same Id and
        /// Description and in the same order. An empty list yields an empty list, while a null list
        /// makes Select throw ArgumentNullException.
        /// </summary>
        public static System.Collections.Generic.List<ScoreConnectConfigurationItem> ToHubModel(this System.Collections.Generic.List<ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreConnectConfigurationItem> values)
        {
            return values.Select(x => new ScoreConnectConfigurationItem
            {
                Id = x.Id,
                Description = x.Description
            }).ToList();
        }

        /// <summary>
        /// Accepts null: every field falls back to 0 or string.Empty except VendorSportCode, which
        /// has no fallback. E.g. a null input yields VendorId 0, VendorName empty and
        /// VendorSportCode null, so callers always get an object.
        /// </summary>
        public static SelectedScoreConnectConfigurations ToHubModel(this ExternalDevices.ScoreboardIntegration.Controllers.Models.SelectedScoreConnectConfigurations value)
        {
            return new SelectedScoreConnectConfigurations
            {
                VendorSportId = value?.VendorSportId ?? 0,
                VendorSportName = value?.VendorSportName ?? string.Empty,
                VendorSportCode = value?.VendorSportCode,
                VendorConfigurationId = value?.VendorConfigurationId ?? 0,
                VendorConfigurationName = value?.VendorConfigurationName ?? string.Empty,
                VendorId = value?.VendorId ?? 0,
                VendorName = value?.VendorName ?? string.Empty,
            };
        }

        /// <summary>
        /// Copies the scalar fields and Data directly and passes Network and ScoreBoardData through
        /// the matching ToHubModel overloads. Value itself is read without a null check, so a null
        /// status throws NullReferenceException.
        /// </summary>
        public static ScoreConnectStatus ToHubModel(this ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreConnectStatus value)
        {
            return new ScoreConnectStatus
            {
                BotNumber = value.BotNumber,
                IsConnectedToBotServer = value.IsConnectedToBotServer,
                HasLocalUpstream = value.HasLocalUpstream,
                Data = value.Data,
                Network = ToHubModel(value.Network),
                ScoreBoardData = ToHubModel(value.ScoreBoardData),
                UpdateInProgress = value.UpdateInProgress,
                BotConfigurationInProgress = value.BotConfigurationInProgress,
            };
        }

        /// <summary>
        /// Always returns a new object. For null input its properties keep their defaults, so
        /// nested data reaches hub clients as an empty object instead of null.
        /// </summary>
        public static ScoreConnectData ToHubModel(this ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreConnectData value)
        {
            var hubModel = new ScoreConnectData();
            if (value != null)
            {
                hubModel.Description = value.Description;
                hubModel.Id = value.Id;
                hubModel.MessageType = value.MessageType;
            }

            return hubModel;
        }
    }
}
