/*
 * Environment settings specific to this application, layered on the shared base configuration.
 * Load and Save first let the base handle its own settings, then read or write these properties by
 * property name. On load, a missing key keeps the property's current value, except for two flags
 * that reset to false. GetAllConfigurationValues adds this type's properties to the base listing
 * for display and masks those marked [HiddenConfiguration] as "***". The feature toggle can also
 * be replaced at runtime through SetFeatureToggle.
 */
namespace QuadeTra.eScoresheet.Volleyball.Configuration
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;

    using QuadeTra.LiveStats.Configuration.Attributes;
    using QuadeTra.LiveStats.Configuration.Environments;
    using QuadeTra.LiveStats.Configuration.Persistence;

    [ExcludeFromCodeCoverage]
    public sealed class EnvironmentConfiguration : EnvironmentConfigurationBase
    {
        public string InfluxDbHostName { get; private set; }

        public string InfluxDbDatabase { get; private set; }

        public string InfluxDbUserName { get; private set; }

        /// <summary>
        /// The mask applies only to GetAllConfigurationValues; Load and Save still read and write
        /// the real value.
        /// </summary>
        [HiddenConfiguration]
        public string InfluxDbPassword { get; private set; }

        public string RemoteDataStoreUrl { get; private set; }

        [HiddenConfiguration]
        public string RemoteDataStoreApplicationKey { get; private set; }

        public string ReportStorageServiceUrl { get; private set; }

        [HiddenConfiguration]
        public string ReportStorageServiceApiKey { get; private set; }

        public string FeatureToggleUrl { get; private set; }
        public FeatureToggle FeatureToggle { get; private set; }

        public bool ExposeUi { get; private set; }
        public bool FallbackUiToFreePort { get; private set; }
        public bool InVenueFeedAutoStart { get; private set; }

        public string LicenseStoreDatabaseName { get; private set; }

        [HiddenConfiguration]
        public string LocalStoragePassword { get; private set; }

        /// <summary>
        /// Each read passes the current property value as its fallback, so for a key the reader
        /// lacks, such as InfluxDbHostName with the defaults reader, the property is left
        /// unchanged.
        /// </summary>
        public override void Load(IConfigurationReader reader)
        {
            base.Load(reader);

            InfluxDbHostName = InfluxDbHostName = reader.GetValueOrDefault(nameof(InfluxDbHostName), InfluxDbHostName);
            InfluxDbDatabase = InfluxDbDatabase = reader.GetValueOrDefault(nameof(InfluxDbDatabase), InfluxDbDatabase);
            InfluxDbUserName = InfluxDbUserName = reader.GetValueOrDefault(nameof(InfluxDbUserName), InfluxDbUserName);
            InfluxDbPassword = InfluxDbPassword = reader.GetValueOrDefault(nameof(InfluxDbPassword), InfluxDbPassword);
            RemoteDataStoreUrl = reader.GetValueOrDefault(nameof(RemoteDataStoreUrl), RemoteDataStoreUrl);
            RemoteDataStoreApplicationKey = reader.GetValueOrDefault(nameof(RemoteDataStoreApplicationKey), RemoteDataStoreApplicationKey);
            ExposeUi = reader.GetValueOrDefault(nameof(ExposeUi), ExposeUi);
            // These two fall back to false rather than the current value, so reloading from a
            // source without the key resets them.
            FallbackUiToFreePort = reader.GetValueOrDefault(nameof(FallbackUiToFreePort), false);
            InVenueFeedAutoStart = reader.GetValueOrDefault(nameof(InVenueFeedAutoStart), false);

            LocalStoragePassword = reader.GetValueOrDefault(nameof(LocalStoragePassword), LocalStoragePassword);

            ReportStorageServiceUrl = reader.GetValueOrDefault(nameof(ReportStorageServiceUrl), ReportStorageServiceUrl);
            ReportStorageServiceApiKey = reader.GetValueOrDefault(nameof(ReportStorageServiceApiKey), ReportStorageServiceApiKey);
            FeatureToggleUrl = reader.GetValueOrDefault(nameof(FeatureToggleUrl), FeatureToggleUrl);
            // With the defaults reader this yields FeatureToggle.Default(), because that entry is
            // keyed by this property's name.
            FeatureToggle = reader.GetValueOrDefault(nameof(FeatureToggle), FeatureToggle);
            LicenseStoreDatabaseName = reader.GetValueOrDefault(nameof(LicenseStoreDatabaseName), LicenseStoreDatabaseName);
        }

        /// <summary>
        /// Base values are written first, then this type's values under their property names.
        /// </summary>
        public override void Save(IConfigurationWriter writer)
        {
            base.Save(writer);

            writer.WriteValue(nameof(InfluxDbHostName), InfluxDbHostName);
            writer.WriteValue(nameof(InfluxDbDatabase), InfluxDbDatabase);
            writer.WriteValue(nameof(InfluxDbUserName), InfluxDbUserName);
            writer.WriteValue(nameof(InfluxDbPassword), InfluxDbPassword);
            writer.WriteValue(nameof(RemoteDataStoreUrl), RemoteDataStoreUrl);
            writer.WriteValue(nameof(RemoteDataStoreApplicationKey), RemoteDataStoreApplicationKey);
            writer.WriteValue(nameof(ExposeUi), ExposeUi);
            writer.WriteValue(nameof(FallbackUiToFreePort), FallbackUiToFreePort);

            writer.WriteValue(nameof(LocalStoragePassword), LocalStoragePassword);

            writer.WriteValue(nameof(ReportStorageServiceUrl), ReportStorageServiceUrl);
            writer.WriteValue(nameof(ReportStorageServiceApiKey), ReportStorageServiceApiKey);
            writer.WriteValue(nameof(FeatureToggleUrl), FeatureToggleUrl);
            writer.WriteValue(nameof(FeatureToggle), FeatureToggle);
            writer.WriteValue(nameof(LicenseStoreDatabaseName), LicenseStoreDatabaseName);
        }

        /// <summary>
        /// Entries from this type override same-named entries from the base dictionary because they
        /// are assigned after it.
        /// </summary>
        public override IDictionary<string, string> GetAllConfigurationValues()
        {
            var clientData = base.GetAllConfigurationValues();

            foreach (var propertyDetails in GetDeclaredPublicPropertyValues(typeof(EnvironmentConfiguration), GetConfigurationValue))
            {
                clientData[propertyDetails.Key] = propertyDetails.Value;
            }

            return clientData;
        }

        /// <summary>
        /// A null argument keeps the current toggle instead of clearing it.
        /// </summary>
        public void SetFeatureToggle(FeatureToggle featureToggle)
        {
            FeatureToggle = featureToggle ?? FeatureToggle;
        }

        /// <summary>
        /// Chooses per property between the masked text and the property's text form, based on
        /// whether the attribute is present.
        /// </summary>
        private string GetConfigurationValue(PropertyInfo propertyInfo)
            => propertyInfo.IsDefined(typeof(HiddenConfigurationAttribute))
                   ? "***"
                   : GetPropertyValueAsText(propertyInfo);
    }
}
