using System;
using System.Net.Http;
using System.Threading.Tasks;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.Logging;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.Infrastructure.Providers
{
    public static class FeatureToggleProvider
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger(typeof(FeatureToggleProvider));

        /// <summary>
        /// Downloads the feature switches as JSON. A failed request or an unreadable body is logged
        /// and yields null, which leaves the switches already saved in the profile in use.
        /// </summary>
        public static async Task<FeatureToggle> GetFeatureToggle(string url, int timeoutSeconds = 10)
        {
            try
            {
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(timeoutSeconds) };
                var response = await client.GetAsync(url).ConfigureAwait(false);
                response.EnsureSuccessStatusCode();
                var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                return JsonConvert.DeserializeObject<FeatureToggle>(body);
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failed to retrieve the feature toggle from {0}", url);
                return null;
            }
        }
    }
}
