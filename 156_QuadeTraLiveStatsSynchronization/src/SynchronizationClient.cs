/*
 * Asks the web API for the server's current time. GetUtcNow builds a GET command through the
 * injected client, adds a correlation header only when one is given, and parses the returned text
 * into a DateTimeOffset.
 */
namespace QuadeTra.LiveStats.Synchronization.Client.V1
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using QuadeTra.LiveStats.Webapi.Client;
    using QuadeTra.LiveStats.Webapi.Client.Exceptions;

    public sealed class SynchronizationClient : ISynchronizationClient
    {
        private readonly IWebapiClient _apiClient;

        public SynchronizationClient(IWebapiClient apiClient)
        {
            _apiClient = apiClient;
        }

        public async Task<DateTimeOffset> GetUtcNow(string? correlationId = null, CancellationToken cancellationToken = default)
        {
            var headers = new Dictionary<string, string>();

            // A null identifier sends no header, but an empty string is still sent.
            if (correlationId != null)
            {
                headers.Add("Correlation-ID", correlationId);
            }

            // The time endpoint needs an API key but no user authentication.
            var command = _apiClient.CommandBuilder
                .WithApiKeyRequired(true)
                .WithAuthenticationRequired(false)
                .Build(@"api/v1/synchronization/time");

            var isDateTimeOffset = DateTimeOffset.TryParse(await _apiClient.RichHttpClient.Get<string>(command, headers, cancellationToken), out var dateTimeOffset);

            // Text that does not parse raises WebapiObjectException instead of returning a default
            // time.
            return isDateTimeOffset ? dateTimeOffset : throw new WebapiObjectException($"Time was not in the expected format.");
        }
    }
}
