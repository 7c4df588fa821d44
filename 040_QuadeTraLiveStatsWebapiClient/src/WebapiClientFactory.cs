/*
 * Assembles a WebapiClient from settings, an authentication handler and a logger. The four Create
 * overloads differ in two ways: whether the handler is supplied ready-made or produced by a
 * delegate, and whether a System.Net.Http factory is wrapped in the HttpClientFactory adapter or
 * the adapter is created without one. In every case the same options object reaches both the
 * RichHttpClient and the WebapiClient, so retry settings, API key and base URL come from one
 * source.
 */
using QuadeTra.LiveStats.Webapi.Client.Adapters;
using QuadeTra.LiveStats.Webapi.Client.Authentication;
using QuadeTra.LiveStats.Webapi.Client.Settings;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Webapi.Client;

public static class WebapiClientFactory
{
    public static WebapiClient Create(IOptions<WebapiClientSettings> options, Func<IHttpClientFactory, IAuthenticationHandler> authenticationHandlerFactory, ILogger logger)
    {
        var httpClientFactory = new HttpClientFactory();
        // The delegate receives the same adapter instance the runner will use, so the handler's
        // own token requests draw clients from the same source as API calls.
        var authenticationHandler = authenticationHandlerFactory.Invoke(httpClientFactory);
        var richHttpClient = RichHttpClientWithLoginFactory.CreateRichHttpClient(options, httpClientFactory, authenticationHandler, logger);

        return new WebapiClient(options, richHttpClient);
    }

    public static WebapiClient Create(IOptions<WebapiClientSettings> options, Func<IHttpClientFactory, IAuthenticationHandler> authenticationHandlerFactory, System.Net.Http.IHttpClientFactory httpClientFactory, ILogger logger)
    {
        // Wrapping lets a framework-managed factory feed the adapter interface that both the
        // runner and the authentication delegate take.
        var httpClientFactoryWrapper = new HttpClientFactory(httpClientFactory);
        var authenticationHandler = authenticationHandlerFactory.Invoke(httpClientFactoryWrapper);
        var richHttpClient = RichHttpClientWithLoginFactory.CreateRichHttpClient(options, httpClientFactoryWrapper, authenticationHandler, logger);

        return new WebapiClient(options, richHttpClient);
    }

    /// <summary>
    /// Create this one if you want to handle the authentication manually
    /// This is for backward compatibility and will be deprecated
    /// </summary>
    public static WebapiClient Create(IOptions<WebapiClientSettings> options, IAuthenticationHandler authenticationHandler, ILogger logger)
    {
        var httpClientFactory = new HttpClientFactory();
        var richHttpClient = RichHttpClientWithLoginFactory.CreateRichHttpClient(options, httpClientFactory, authenticationHandler, logger);

        return new WebapiClient(options, richHttpClient);
    }

    /// <summary>
    /// Create this one if you want to handle the authentication manually
    /// This is for backward compatibility and will be deprecated
    /// </summary>
    public static WebapiClient Create(IOptions<WebapiClientSettings> options, IAuthenticationHandler authenticationHandler, System.Net.Http.IHttpClientFactory httpClientFactory, ILogger logger)
    {
        var httpClientFactoryWrapper = new HttpClientFactory(httpClientFactory);
        var richHttpClient = RichHttpClientWithLoginFactory.CreateRichHttpClient(options, httpClientFactoryWrapper, authenticationHandler, logger);

        return new WebapiClient(options, richHttpClient);
    }
}
