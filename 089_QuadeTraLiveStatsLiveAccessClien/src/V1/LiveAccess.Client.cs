/*
 * Requests a live-feed access token for one fixture through the shared web API client and returns
 * the response as whatever class type the caller asks for. The fixture ID is checked before
 * anything is built, then a command is built that needs both an API key and authentication, and it
 * is sent as a GET.
 */
using QuadeTra.LiveStats.LiveAccess.Contracts.V1;
using QuadeTra.LiveStats.LiveAccess.Client.Exceptions;
using QuadeTra.LiveStats.Webapi.Client;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.LiveAccess.Client.V1;

public sealed class LiveAccessClient : ILiveAccessClient
{
    private readonly ILogger<LiveAccessClient> _logger;
    private readonly IWebapiClient _apiClient;

    public LiveAccessClient(ILogger<LiveAccessClient> logger, IWebapiClient apiClient)
    {
        _logger = logger;
        _apiClient = apiClient;
    }

    /// <inheritdoc />
    public async Task<TLiveAccessDto> GetLiveAccess<TLiveAccessDto>(LiveAccessRequest request, string? correlationId = null) where TLiveAccessDto : class
    {
        // An empty dictionary is still passed on when no correlation ID is given.
        var headers = new Dictionary<string, string>();

        if (correlationId is not null)
        {
            headers.Add("Correlation-ID", correlationId);
        }

        // For example "12345" passes, while "abc" or "" throws here before any request is sent.
        if (!long.TryParse(request.FixtureId, out var fixtureId))
        {
            throw new LiveAccessException($"FixtureId must be of type long. Received fixtureId: {request.FixtureId}");
        }

        var feedType = request.FeedType.ToName();
        var streamType = request.StreamType.ToName();

        // The path uses the parsed number, so a fixture ID of "007" is sent as 7.
        var command = _apiClient.CommandBuilder
            .WithApiKeyRequired(true)
            .WithAuthenticationRequired(true)
            // sources/{sourceId}/sports/{sportId}/fixtures/{fixtureId}/feeds/{feedType}/token?sportApiVersion={sportApiVersion}&streamType={streamType}
            .Build($"api/v1/sources/{request.SourceId}/sports/{request.SportId}/" +
                   $"fixtures/{fixtureId}/feeds/{feedType}/token?sportApiVersion={request.Version}&streamType={streamType}");
        _logger.LogDebug("Request {command}", command);
        return await _apiClient.RichHttpClient.Get<TLiveAccessDto>(command, headers).ConfigureAwait(false);
    }
}
