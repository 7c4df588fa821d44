/*
 * Resets a match in the data warehouse in two steps. It first resolves the fixture's numeric match
 * id from the pre-match service, then POSTs to the matches API reset endpoint with retries. Every
 * failure, whether in the id lookup, in the HTTP calls or from exhausted retries, is reported as
 * false rather than thrown.
 */
namespace QuadeTra.LiveStats.Football.Hubs.ReStreaming
{
    using System;
    using System.Net.Http;
    using System.Threading.Tasks;
    using QuadeTra.LiveStats.Configuration.Environments;
    using QuadeTra.LiveStats.Football.DataWarehouse.PreMatch;
    using QuadeTra.Logging;

    public sealed class StatsEngineResetHelper
    {
        static readonly ILogger _logger = LoggerManager.GetLogger<StatsEngineResetHelper>();
        /// <summary>
        /// Together these set the wait after attempt i to 10000 + 2000·i ms: 10 s after the first
        /// failure, rising to 22 s after the seventh.
        /// </summary>
        private const int InitialMillisecondsWaitTime = 10000;
        private const int IncreaseWaitTimeOnEachFailureBy = 2000;

        private readonly ILiveStatsEnvironment _environment;
        private readonly string _apiKey;

        public StatsEngineResetHelper(ILiveStatsEnvironment environment, string apiKey)
        {
            _environment = environment;
            _apiKey = apiKey;
        }

        public async Task<bool> ResetMatch(string fixtureId)
        {
            var matchId = await GetMatchId(fixtureId);
            if (!matchId.HasValue)
            {
                return false;
            }

            try
            {
                using (var httpClient = new HttpClient())
                {
                    httpClient.Timeout = TimeSpan.FromMinutes(5);
                    // Makes up to seven attempts, each with its own five-minute timeout; a wait
                    // follows every failed attempt, including the last, so seven failures add 112
                    // s of delays before returning false.
                    for (int i = 0; i < 7; i++)
                    {
                        if ((await httpClient.PostAsync(CreatePostUrl(matchId.Value), null)).IsSuccessStatusCode)
                        {
                            return true;
                        }

                        // Task.Delay yields the current thread for the full wait rather than
                        // blocking it.
                        await Task.Delay((i * IncreaseWaitTimeOnEachFailureBy) + InitialMillisecondsWaitTime);
                    }

                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        private string CreatePostUrl(int matchId)
        {
            // The API key travels as the ak query parameter, giving
            // {DataWareHouseMatchesApiUrl}/{matchId}/reset?ak={key}.
            return $"{_environment.Configuration.DataWareHouseMatchesApiUrl}/{matchId}/reset?ak={_apiKey}";
        }


        private async Task<int?> GetMatchId(string fixtureId)
        {
            try
            {
                using (var client = CreatePreMatchClient())
                {
                    // A null result, or a missing MatchInformation or Match, throws here and is
                    // logged as a failed lookup like any other error.
                    return (await client.GetFixture(fixtureId)).MatchInformation.Match.MatchId;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error while getting matchId of fixture {0}", fixtureId);
            }

            return null;
        }

        private PreMatchDataClient CreatePreMatchClient()
        {
            return new PreMatchDataClient(new Uri(_environment.Configuration.DataWareHouseRestServiceHost), TimeSpan.FromSeconds(60));
        }
    }
}
