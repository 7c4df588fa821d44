/*
 * Fetches a feature configuration as JSON over HTTP GET and deserializes it, blocking the caller
 * until the response arrives or the timeout passes. Any failure is logged and reported as null, so
 * callers get either a configuration with a non-null scoreboard section or null.
 */
using System;
using System.Net.Http;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Configuration.FeatureConfigurations;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.Logging;
using Newtonsoft.Json;


namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.FeatureConfiguration
{
    public static class FeatureConfigurationProvider
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<BootstrapperBase>();

        public static Configuration.FeatureConfigurations.FeatureConfiguration GetFeatureConfiguration(string url, int timeoutSeconds = 10)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    client.Timeout = timeoutSeconds.Seconds();
                    Logger.Debug("Retrieving remote feature from url {0} with timeout of {1}", url, timeoutSeconds);

                    // The request and the body read are awaited synchronously;
                    // ConfigureAwait(false) keeps their continuations off any UI synchronization
                    // context, so the blocking wait cannot deadlock on it.
                    var response = client.SendAsync(new HttpRequestMessage(HttpMethod.Get, url)).ConfigureAwait(false).GetAwaiter().GetResult();
                    var rawConfiguration = response.Content.ReadAsStringAsync().ConfigureAwait(false).GetAwaiter().GetResult();

                    Logger.Debug("Received remote feature configuration: {0}", rawConfiguration);

                    var featureConfiguration = JsonConvert.DeserializeObject<Configuration.FeatureConfigurations.FeatureConfiguration>(rawConfiguration);
                    // An empty body deserializes to null, which makes this access throw, so the
                    // catch returns null.
                    if (featureConfiguration.ScoreboardInterfaceConfiguration == null)
                    {
                        featureConfiguration.ScoreboardInterfaceConfiguration = new ScoreboardInterfaceConfiguration();
                    }
                    
                    return featureConfiguration;
                }
            }
            catch (Exception e)
            {
                // Timeouts, network errors and invalid JSON all end here.
                Logger.Error(e, "Failed to retrieve remote feature configuration");
                return null;
            }
        }
    }
}
