/*
 * Fetches the configuration for one application, sport, league and version over the web API. Each
 * call builds an API-key-protected command from the injected client's command builder and sends it
 * as a GET through that client's HTTP layer, with an optional correlation header.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.ApplicationData.Contracts.V1;
using QuadeTra.LiveStats.Webapi.Client;

namespace QuadeTra.LiveStats.ApplicationData.Client.V1
{
    public sealed class ApplicationDataClient : IApplicationDataClient
    {
        private readonly IWebapiClient _apiClient;

        public ApplicationDataClient(IWebapiClient apiClient) =>
            _apiClient = apiClient;

        public Task<ConfigurationResult> GetConfigurationAsync(
            int applicationId,
            int sportId,
            string league,
            string version,
            string? correlationId = null,
            CancellationToken cancellationToken = default)
        {
            var headers = new Dictionary<string, string>();
            // The Correlation-ID header is added only when a value is passed; otherwise an empty
            // header dictionary is sent.
            if (correlationId != null)
                headers.Add("Correlation-ID", correlationId);

            // The league and version strings go into the path as given. For example, applicationId
            // 7, sportId 3, league "A" and version "1" give
            // api/v1/applications/7/sports/3/leagues/A/configuration/1.
            var command = _apiClient.CommandBuilder
                .WithApiKeyRequired(true)
                .Build($"api/v1/applications/{applicationId}/sports/{sportId}/leagues/{league}/configuration/{version}");

            return _apiClient.RichHttpClient.Get<ConfigurationResult>(
                command,
                headers,
                cancellationToken);
        }
    }
}
