/*
 * Fetches a configuration document over HTTP GET and deserializes its JSON body into T, returning
 * null rather than throwing when anything fails. Each call builds its own HttpClient and a Polly
 * policy that retries only HttpRequestException, so up to four attempts are made one second apart,
 * with a warning logged before each retry. Exceptions outside that policy, or left after the last
 * retry, are logged as errors and end in null.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Utils.Extensions;
using Newtonsoft.Json;
using Polly;
using Polly.Retry;

namespace QuadeTra.LiveStats.DesktopBase.Services;

public sealed class RemoteConfigurationProvider
{
    public async Task<T> GetRemoteConfiguration<T>(Uri uri, int timeoutSeconds = 10)
        where T : class
    {
        try
        {
            var policy = CreatePolicy();
            using var httpClient = new HttpClient();
            // The timeout applies per request; a timeout raises a cancellation exception, which
            // the policy does not retry.
            httpClient.Timeout = timeoutSeconds.Seconds();
            _logger.Info("Retrieving remote configuration from url {0}.", uri.AbsolutePath);
            return await policy.ExecuteAsync(async () => 
            {
                var retVal = await httpClient.SendAsync(
                    new HttpRequestMessage(HttpMethod.Get, uri))
                        .ConfigureAwait(false);
                var responseContents = await retVal.Content
                        .ReadAsStringAsync()
                        .ConfigureAwait(false);
                _logger.Info("Received remote configuration: {0}.", responseContents);
                // A non-success status does not throw; it yields null without deserializing the
                // body. A "null" body yields null.
                if (!retVal.IsSuccessStatusCode)
                {
                    return null;
                }
                // Malformed JSON throws here and is not retried; the catch below turns it into
                // null.
                return JsonConvert.DeserializeObject<T>(responseContents);
            });
        }
        catch(Exception e)
        {
            _logger.Error(e, "Failed to retrieve remote configuration.");
        }
        return null;
    } 

    private static AsyncRetryPolicy CreatePolicy()
    {
        return Policy.Handle<HttpRequestException>().WaitAndRetryAsync(3, _ => TimeSpan.FromSeconds(1),
            (_, _, _) => {
                _logger.Warn("Failed to retrieve remote configuration.");
            });
    }

    private static readonly ILogger _logger = LoggerManager.GetLogger<RemoteConfigurationProvider>();
}
