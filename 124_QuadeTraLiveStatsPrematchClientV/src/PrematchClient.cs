/*
 * Implements the prematch operations as HTTP calls through one injected web API client. Each
 * method builds a header dictionary from the optional correlation id. It then asks the client's
 * command builder for a command on a fixed or templated route, with the API key and authentication
 * flags set. Command, headers and any request body go to the client's rich HTTP client, and the
 * deserialized result is returned. Three operations send a request body by POST, while the
 * single-fixture lookup puts its inputs in the path and uses GET.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Prematch.Contracts.V1;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Fixtures;
using MatchDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Fixtures.MatchDto;
using QuadeTra.LiveStats.Webapi.Client;

namespace QuadeTra.LiveStats.Prematch.Client.V1
{
    public sealed class PrematchClient : IPrematchClient
    {
        /// <summary>
        /// Shared by every call: its command builder and rich HTTP client are used on each request,
        /// and the readonly field is set once in the constructor.
        /// </summary>
        private readonly IWebapiClient _apiClient;

        public PrematchClient(IWebapiClient apiClient)
        {
            _apiClient = apiClient;
        }

        public async Task<TFixtureDto> GetPrematch<TFixtureDto>(PrematchRequest request, string correlationId = null, CancellationToken cancellationToken = default) where TFixtureDto : FixtureDto
        {
            var headers = CreateHeaders(correlationId);

            var command = _apiClient.CommandBuilder
                .WithApiKeyRequired(true)
                .WithAuthenticationRequired(true)
                .Build("api/v1/prematch");

            // The request object is sent as the POST body, and the response is deserialized into
            // the fixture type the caller chose.
            return await _apiClient.RichHttpClient.Post<TFixtureDto>(command, request, headers, cancellationToken);
        }

        public async Task<PagedFixturesSearchResponse<MatchDto>> SearchFixturesAsync(FixturesSearchRequest request, string correlationId = null, CancellationToken cancellationToken = default)
        {
            var headers = CreateHeaders(correlationId);

            var command = _apiClient.CommandBuilder
                .WithApiKeyRequired(true)
                .WithAuthenticationRequired(true)
                .Build("api/v1/fixtures/search");

            return await _apiClient.RichHttpClient.Post<PagedFixturesSearchResponse<MatchDto>>(command, request, headers, cancellationToken);
        }

        public async Task<TFixtureDto> GetFixturesPrematch<TFixtureDto>(long fixtureId, int sportId, string league, int applicationId, string correlationId = null, CancellationToken cancellationToken = default) where TFixtureDto : FixtureDto
        {
            var headers = CreateHeaders(correlationId);

            // The route is filled by interpolation, so fixtureId 42, sportId 1, league "abc" and
            // applicationId 7 give
            // api/v1/prematch/applications/7/sports/1/leagues/abc/fixtures/42, with the league
            // string inserted as given.
            var command = _apiClient.CommandBuilder
                .WithApiKeyRequired(true)
                .WithAuthenticationRequired(true)
                .Build($"api/v1/prematch/applications/{applicationId}/sports/{sportId}/leagues/{league}/fixtures/{fixtureId}");

            return await _apiClient.RichHttpClient.Get<TFixtureDto>(command, headers, cancellationToken);
        }

        public async Task<PagedFixturesSearchResponse<GrantedMatchDto>> GetGrantedFixturesAsync(FixturesSearchRequestBase request, string correlationId = null, CancellationToken cancellationToken = default)
        {
            var headers = CreateHeaders(correlationId);

            var command = _apiClient.CommandBuilder
                .WithApiKeyRequired(true)
                .WithAuthenticationRequired(true)
                .Build("api/v1/fixtures/granted");

            return await _apiClient.RichHttpClient.Post<PagedFixturesSearchResponse<GrantedMatchDto>>(command, request, headers, cancellationToken);
        }

        private static Dictionary<string, string> CreateHeaders(string? correlationId)
        {
            var headers = new Dictionary<string, string>();
            // An empty string still passes this check and is added; a null id leaves the
            // dictionary empty.
            if (correlationId is not null)
            {
                headers.Add("Correlation-ID", correlationId);
            }

            return headers;
        }
    }
}
