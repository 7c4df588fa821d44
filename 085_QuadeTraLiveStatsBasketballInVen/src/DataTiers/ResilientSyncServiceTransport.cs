/*
 * Fetches licence sync data over HTTP, sending each request through a Polly retry policy.
 * GetLastUpdatedTimeTicks reads a tick count and returns 0 if anything fails. GetDatabaseSyncData
 * reads all licences, maps them to InVenueFeedLicense records and logs and rethrows any failure.
 * One HttpClient is used for all calls and is released in Dispose.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers.DataContracts;
using QuadeTra.LiveStats.LocalStorage.InVenueFeedLicense;
using QuadeTra.Logging;
using Newtonsoft.Json;
using Polly;
using Polly.Retry;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers;

public class ResilientSyncServiceTransport : ISyncServiceTransport, IDisposable
{
    private static readonly ILogger _logger = LoggerManager.GetLogger<ResilientSyncServiceTransport>();

    private readonly string _lastUpdateUrl;
    private readonly string _syncUrl;
    private readonly HttpClient _httpClient;
    private readonly AsyncPolicy _polly;

    public ResilientSyncServiceTransport(string lastUpdateUrl, string syncUrl)
    {
        _lastUpdateUrl = lastUpdateUrl;
        _syncUrl = syncUrl;
        // One client is created per transport and used for both URLs until Dispose.
        _httpClient = new HttpClient();
        _polly = GetDefaultResiliencePolicies();
    }

    public async Task<long> GetLastUpdatedTimeTicks()
    {
        try
        {
            // The policy retries the GET itself. Deserialization runs once, after a response
            // arrives.
            var response = await _polly.ExecuteAsync(() => _httpClient.GetStringAsync(_lastUpdateUrl));
            var responseObj = JsonConvert.DeserializeObject<LastUpdatedTimeResponse>(response);
            return responseObj.LastUpdatedTimeTicks;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to retrieve last updated time from API.");
            // Any failure, including retries running out or a non-HTTP error, gives 0 instead of
            // an exception.
            return 0;
        }
    }

    public async Task<InVenueFeedLicense[]> GetDatabaseSyncData()
    {
        try
        {
            var response = await _polly.ExecuteAsync(() => _httpClient.GetStringAsync(_syncUrl));
            var responseObj = JsonConvert.DeserializeObject<DatabaseSyncDataResponse>(response);

            // Translates each licence in order, keeping the array length.
            return responseObj.Licences.Select(Translate).ToArray();

        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to retrieve database data from API. Not updating.");
            // Rethrows after logging, so the caller sees the failure and can keep its current
            // data.
            throw;
        }
    }

    private static InVenueFeedLicense Translate(SyncLicenceDto licence)
    {
        return new InVenueFeedLicense
        {
            ClientId = licence.Id.ToString(),
            AccessLevels = licence.AccessLevel,
            KeyHash = licence.ApiKeyHash,
            RowHash = licence.RowHash
        };
    }

    private static AsyncRetryPolicy GetDefaultResiliencePolicies()
    {
        // Up to 1000 retries of any exception. Only HttpRequestException is retried. Any other
        // exception is thrown from onRetry, which ends the retries and passes it to the calling
        // method's catch block.
        return Policy.Handle<Exception>().WaitAndRetryAsync(
            retryCount: 1000,
            sleepDurationProvider: RetryTimer,
            onRetry: (result, timeSpan, retryCounter, context) =>
            {
                if (result is not HttpRequestException)
                {
                    // There was some other error, so something has gone quite wrong.
                    throw result;
                }
                
                _logger.Warn(result, "Problem with sending request to IVFL api");
            });

        // Backoff from the retry number: retry 1 waits 2^0 = 1s, retry 2 waits 2s, and retry 6
        // waits 32s. Retry 7 would be 64s and is capped to 60s, as are all later retries.
        TimeSpan RetryTimer(int i)
        {
            // Wait 2 ^ (retry_counter - 1), capped to 60 seconds
            var backoff = Math.Pow(2, i - 1);
            return TimeSpan.FromSeconds(backoff > 60 ? 60 : backoff);
        }
    }

    public void Dispose()
    {
        _httpClient?.Dispose();
    }
}
