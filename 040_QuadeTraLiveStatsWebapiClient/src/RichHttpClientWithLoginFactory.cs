/*
 * Wires a CommandRunner that carries API-key and bearer-token headers into a RichHttpClient and
 * returns it through its interface, so callers get authenticated verbs without touching the
 * runner.
 */
using QuadeTra.LiveStats.Webapi.Client.Adapters;
using QuadeTra.LiveStats.Webapi.Client.Authentication;
using QuadeTra.LiveStats.Webapi.Client.Settings;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Webapi.Client;

public static class RichHttpClientWithLoginFactory
{
    public static IRichHttpClient CreateRichHttpClient(IOptions<WebapiClientSettings> options, IHttpClientFactory httpClientFactory, IAuthenticationHandler authenticationHandler, ILogger logger)
        => new RichHttpClient(CommandRunnerWithLoginFactory.Create(options, httpClientFactory, authenticationHandler, logger));
}
