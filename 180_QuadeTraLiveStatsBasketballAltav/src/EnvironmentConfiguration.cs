/*
 * Adds three settings to the shared environment configuration and keeps Load, Save and the flat
 * value listing in step, using the same three keys.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.LiveStats.Basketball.Altavel.Configuration
{
    public sealed class EnvironmentConfiguration : EnvironmentConfigurationBase
    {
        public string WebcastUrl { get; private set; }

        public string StatisticianNetworkBaseUrl { get; private set; }

        public bool ExposeUI { get; private set; }

        public override void Load(IConfigurationReader reader)
        {
            base.Load(reader);
            // Each read passes the current property value as the fallback. A key the reader lacks
            // leaves the property as it was, which starts as null or false.
            WebcastUrl = reader.GetValueOrDefault("WebcastUrl", WebcastUrl);
            StatisticianNetworkBaseUrl = reader.GetValueOrDefault("StatisticianNetworkBaseUrl", StatisticianNetworkBaseUrl);
            ExposeUI = reader.GetValueOrDefault("ExposeUI", ExposeUI);
        }

        public override void Save(IConfigurationWriter writer)
        {
            base.Save(writer);
            // Values are written under the same key names that Load reads, so a saved
            // configuration loads back into these properties.
            writer.WriteValue("WebcastUrl", WebcastUrl);
            writer.WriteValue("StatisticianNetworkBaseUrl", StatisticianNetworkBaseUrl);
            writer.WriteValue("ExposeUI", ExposeUI);
        }

        public override IDictionary<string, string> GetAllConfigurationValues()
        {
            IDictionary<string, string> allConfigurationValues = base.GetAllConfigurationValues();
            foreach (var keyValuePair in GetDeclaredPublicPropertyValues(typeof(EnvironmentConfiguration)))
            {
                // Assigning through the indexer lets these entries replace a base entry with the
                // same key instead of throwing.
                allConfigurationValues[keyValuePair.Key] = keyValuePair.Value;
            }
            return allConfigurationValues;
        }
    }
}
