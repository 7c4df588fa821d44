/*
 * Creates a CommandRunner whose header hook adds the API key and bearer token a Command asks for.
 * The hook runs on every attempt, so a retried request asks the authentication handler for a token
 * again instead of reusing the earlier header.
 */
using QuadeTra.LiveStats.Webapi.Client.Adapters;
using QuadeTra.LiveStats.Webapi.Client.Authentication;
using QuadeTra.LiveStats.Webapi.Client.Extensions;
using QuadeTra.LiveStats.Webapi.Client.Settings;
using IdentityModel.Client;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Net.Http;

namespace QuadeTra.LiveStats.Webapi.Client;

internal static class CommandRunnerWithLoginFactory
{
    public static CommandRunner Create(IOptions<WebapiClientSettings> options, IHttpClientFactory httpClientFactory, IAuthenticationHandler authenticationHandler, ILogger logger)
        => new CommandRunner(options, httpClientFactory, logger, SetHeaders(authenticationHandler, options, logger));

    private static Func<HttpRequestMessage, Command, CancellationToken, Task> SetHeaders(IAuthenticationHandler authenticationHandler, IOptions<WebapiClientSettings> options, ILogger logger)
        => async (request, command, cancellationToken) =>
        {
            if (command.IsApiKeyRequired)
            {
                request.Headers.SetHeader("x-api-key", options.Value.ApiKey);
            }

            // Required authentication always applies; optional authentication applies only when
            // the handler already reports itself authenticated. Example: with Required false,
            // Optional true and IsAuthenticated false, the request is sent without a token.
            var applyAuthentication = command.IsAuthenticationRequired || (command.IsAuthenticationOptional && authenticationHandler.IsAuthenticated());

            logger.LogDebug("Authentication for {Url}. Required: {IsAuthenticationRequired}, Optional: {IsAuthenticationOptional}, Applying: {ApplyingAuthentication}", command.Url,
                command.IsAuthenticationRequired, command.IsAuthenticationOptional, applyAuthentication);

            if (applyAuthentication)
            {
                var token = await authenticationHandler.Authenticate(Guid.NewGuid(), cancellationToken);
                request.SetBearerToken(token.AccessToken);
            }
        };
}
