/*
 * Fetches the feature configuration over HTTP and deserializes it from JSON, blocking the calling
 * thread until the body arrives or the timeout elapses. A result that is not null always carries a
 * scoreboard interface configuration that is not null.
 */
using System;
using System.Net.Http;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.Logging;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Server.Infrastructure.FeatureConfiguration
{
    /// <summary>
    /// Reads the remote feature configuration (JSON at the configured URL). Any failure is logged and gives null,
    /// so the stored configuration stays in use.
    /// </summary>
    public static class FeatureConfigurationProvider
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger(typeof(FeatureConfigurationProvider));

        public static Configuration.FeatureConfigurations.FeatureConfiguration GetFeatureConfiguration(string url, int timeoutSeconds = 10)
        {
            try
            {
                // timeoutSeconds becomes the client's Timeout, so with the default of 10 a request
                // still running after ten seconds throws, and the catch below turns that into a
                // null result.
                using var client = new HttpClient { Timeout = timeoutSeconds.Seconds() };
                Logger.Debug("Retrieving remote feature from url {0} with timeout of {1}", url, timeoutSeconds);
                // Blocks until the body arrives. A failing status code or a network error throws
                // here and is caught below.
                var rawConfiguration = client.GetStringAsync(url).ConfigureAwait(false).GetAwaiter().GetResult();
                Logger.Debug("Received remote feature configuration: {0}", rawConfiguration);

                var featureConfiguration = JsonConvert.DeserializeObject<Configuration.FeatureConfigurations.FeatureConfiguration>(rawConfiguration);
                // A JSON body of null deserializes to null, so this line throws and the method
                // returns null. Otherwise a missing scoreboard section gets default settings.
                featureConfiguration.ScoreboardInterfaceConfiguration ??= new Configuration.FeatureConfigurations.ScoreboardInterfaceConfiguration();
                return featureConfiguration;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failed to retrieve remote feature configuration");
                return null;
            }
        }
    }
}
