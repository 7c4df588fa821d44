/*
 * Builds the authentication handlers and returns them as their interfaces. The composite handler
 * takes the stream-key and external-credentials handlers as arguments, so those two are created
 * first and then shared with it.
 */
namespace QuadeTra.LiveStats.Webapi.Client.Authentication
{
    using Authentication;
    using QuadeTra.LiveStats.Webapi.Client.Adapters;
    using QuadeTra.LiveStats.Webapi.Client.Settings;
    using Microsoft.Extensions.Options;

    public static class AuthenticationHandlerFactory
    {
        public static IAuthenticationHandler CreateClientCredentials(IOptions<WebapiClientCredentialsSettings> options,
                                                                     IHttpClientFactory httpClientFactory,
                                                                     ILogger logger)
        {
            return new ClientCredentialsAuthenticationHandler(options, httpClientFactory, logger);
        }

        public static IStreamKeyAuthenticationHandler CreateStreamKey(IOptions<WebapiClientSettings> options,
                                                                      System.Net.Http.IHttpClientFactory httpClientFactory,
                                                                      ILogger logger)
        {
            // Wraps the System.Net.Http factory in the adapter HttpClientFactory, through which
            // the stream-key handler creates its HTTP clients.
            return new StreamKeyAuthenticationHandler(options, new HttpClientFactory(httpClientFactory), logger);
        }

        /// <summary>
        /// Takes a typed logger, unlike the other creators, because that handler's constructor
        /// requires one.
        /// </summary>
        public static IExternalCredentialsAuthenticationHandler CreateExternalCredentials(ILogger<IExternalCredentialsAuthenticationHandler> logger)
        {
            return new ExternalCredentialsAuthenticationHandler(logger);
        }

        public static ICompositeAuthenticationHandler CreateCompositeHandler(IStreamKeyAuthenticationHandler streamKeyAuthenticationHandler,
                                                                             IExternalCredentialsAuthenticationHandler externalCredentialsAuthenticationHandler)
        {
            return new CompositeAuthenticationHandler(streamKeyAuthenticationHandler, externalCredentialsAuthenticationHandler);
        }
    }
}
