/*
 * Sends HTTP requests for Command objects under a Polly retry policy and turns the responses into
 * typed objects, raw strings or nothing. Each RunCommand variant builds a new policy. Inside every
 * attempt it gets a client from the injected factory and builds a fresh request through
 * CreateCommandHttpRequestAsync, which runs the header hook first and the caller's
 * configureRequest second. It then sends the request and hands the response to ErrorChecker, which
 * throws on non-success codes. That exception and WebapiObjectException drive the retries set up
 * in CreatePolicy. The single _jsonSettings instance is used both to build request bodies and to
 * parse responses.
 */
using QuadeTra.LiveStats.Webapi.Client.Adapters;
using QuadeTra.LiveStats.Webapi.Client.Exceptions;
using QuadeTra.LiveStats.Webapi.Client.Settings;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using Polly;
using System.Net.Http;

namespace QuadeTra.LiveStats.Webapi.Client;

public sealed class CommandRunner : ICommandRunner
{
    /// <summary>
    /// Status codes whose WebapiResponseException is retried; any other failing code, such as 404,
    /// reaches the caller after the first attempt.
    /// </summary>
    private static readonly int[] _httpStatusCodesWorthRetrying = { 408, 500, 502, 503, 504, 429 }; // TimeOut, InternalServerError, BadGateway, ServiceUnavailable, GatewayTimeout, TooManyRequests

    private readonly IHttpClientFactory _httpClientFactory;
    private readonly IOptions<WebapiClientSettings> _options;
    private readonly ILogger _logger;
    /// <summary>
    /// Per-request header hook, run before configureRequest on every attempt; the shorter
    /// constructor supplies a no-op.
    /// </summary>
    private readonly Func<HttpRequestMessage, Command, CancellationToken, Task> _setHeaders;

    /// <summary>
    /// Camel-case property names, enums as strings and ISO dates under the invariant culture,
    /// applied both when serializing requests and when parsing responses.
    /// </summary>
    private readonly JsonSerializerSettings _jsonSettings = new JsonSerializerSettings
    {
        ContractResolver = new CamelCasePropertyNamesContractResolver(),
        Converters =
            {
                new StringEnumConverter(),
                new IsoDateTimeConverter
                {
                    Culture = System.Globalization.CultureInfo.InvariantCulture
                }
            }
    };

    public CommandRunner(IOptions<WebapiClientSettings> options, IHttpClientFactory httpClientFactory, ILogger logger, Func<HttpRequestMessage, Command, CancellationToken, Task> setHeaders)
    {
        _options = options;
        _httpClientFactory = httpClientFactory;
        _logger = logger;
        _setHeaders = setHeaders;
    }

    public CommandRunner(IOptions<WebapiClientSettings> options, IHttpClientFactory httpClientFactory, ILogger logger) : this(options, httpClientFactory, logger, (_, _, _) => Task.CompletedTask)
    {
    }

    /// <summary>
    /// Deserializes the response body into T. An empty, null or malformed body becomes
    /// WebapiObjectException, which the policy retries, so a bad body is requested again up to
    /// MaxRetries more times before the exception reaches the caller.
    /// </summary>
    public Task<T> RunCommand<T>(
        Command command,
        HttpMethod method,
        Func<HttpRequestMessage, JsonSerializerSettings, CancellationToken, Task> configureRequest,
        CancellationToken cancellationToken)
        where T : class
    {
        var policy = CreatePolicy(command);

        return policy.ExecuteAsync(async () =>
        {
            // A new client and request are made on each attempt because an HttpRequestMessage
            // cannot be sent twice, and the previous one is disposed in the finally block.
            var httpClient = _httpClientFactory.Create();

            var request = await CreateCommandHttpRequestAsync(command, method, configureRequest, cancellationToken);

            try
            {
                T returnObject;
                string requestResult;
                // The body is read into a string inside the using so the response can be disposed
                // before deserialization; the same string also feeds the error message.
                using (var response = await httpClient.SendAsync(request, cancellationToken))
                {
                    await ErrorChecker.Check(response);

                    requestResult = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
                }

                try
                {
                    returnObject = JsonConvert.DeserializeObject<T>(requestResult, _jsonSettings);
                }
                catch (JsonReaderException jrx)
                {
                    throw new WebapiObjectException($"There was a problem reading the response, URL: {command.Url}, response: {requestResult}", jrx);
                }
                catch (Exception e) when (e is JsonSerializationException or FormatException)
                {
                    throw new WebapiObjectException($"Data error occured, could not serialize into known object.", e);
                }

                // An empty body or a JSON literal null deserializes to null and is rejected here,
                // which triggers a retry.
                if (returnObject == null)
                {
                    throw new WebapiObjectException("Response object is empty");
                }

                return returnObject;
            }
            finally
            {
                request?.Dispose();
            }
        });
    }

    /// <summary>
    /// Same send-and-check flow, with any response body left unread and nothing deserialized.
    /// </summary>
    public Task RunCommand(
        Command command,
        HttpMethod method,
        Func<HttpRequestMessage, JsonSerializerSettings, CancellationToken, Task> configureRequest,
        CancellationToken cancellationToken)
    {
        var policy = CreatePolicy(command);

        return policy.ExecuteAsync(async () =>
        {
            var httpClient = _httpClientFactory.Create();

            using var request = await CreateCommandHttpRequestAsync(command, method, configureRequest, cancellationToken);
            using var response = await httpClient.SendAsync(request, cancellationToken);

            await ErrorChecker.Check(response);
        });
    }

    /// <summary>
    /// Returns the raw body text, which may be empty, without the null check the generic variant
    /// applies.
    /// </summary>
    public Task<string> RunCommandAsString(
        Command command,
        HttpMethod method,
        Func<HttpRequestMessage, JsonSerializerSettings, CancellationToken, Task> configureRequest,
        CancellationToken cancellationToken)
    {
        var policy = CreatePolicy(command);

        return policy.ExecuteAsync(async () =>
        {
            var httpClient = _httpClientFactory.Create();

            using var request = await CreateCommandHttpRequestAsync(command, method, configureRequest, cancellationToken);
            using var response = await httpClient.SendAsync(request, cancellationToken);

            await ErrorChecker.Check(response);

            return await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
        });
    }

    /// <summary>
    /// The header hook runs before configureRequest, so caller-supplied headers and content are
    /// applied after the API-key and authentication headers.
    /// </summary>
    private async Task<HttpRequestMessage> CreateCommandHttpRequestAsync(
        Command command,
        HttpMethod method,
        Func<HttpRequestMessage, JsonSerializerSettings, CancellationToken, Task> configureRequest,
        CancellationToken cancellationToken)
    {
        var request = new HttpRequestMessage(method, command.Url);

        await _setHeaders(request, command, cancellationToken);
        await configureRequest(request, _jsonSettings, cancellationToken);

        return request;
    }

    /// <summary>
    /// Linear back-off: the wait before retry n is RetryInterval times n. With a 2-second interval
    /// and MaxRetries 3, the waits are 2, 4 and 6 seconds across at most four attempts. MaxRetries
    /// is read when the policy is built, once per RunCommand call.
    /// </summary>
    private Polly.Retry.AsyncRetryPolicy CreatePolicy(Command command)
        => Policy
            .Handle<WebapiResponseException>(s => _httpStatusCodesWorthRetrying.Contains((int)s.StatusCode)) // Retry if http-code is one of these
            .Or<WebapiObjectException>()
            .WaitAndRetryAsync(_options.Value.MaxRetries, retryCount => TimeSpan.FromSeconds(_options.Value.RetryInterval.TotalSeconds * retryCount),
                (ex, _, _) =>
                {
                    // Runs only before a retry; the exception from the final attempt is not logged
                    // here and propagates to the caller.
                    _logger.LogWarning(ex, "Failed to access: {url}. Will retry", command.Url);
                });
}
