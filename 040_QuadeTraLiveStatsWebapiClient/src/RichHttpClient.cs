/*
 * Verb-specific facade over ICommandRunner. Each method picks the HTTP method and the runner
 * variant (typed result, no result or raw string) and passes a lambda that adds the caller's
 * headers and an optional body. The runner invokes that lambda on each attempt, after its own
 * header hook, so body content is created anew for every retry. Object bodies are serialized with
 * the JSON settings the runner passes in, not with settings of this class.
 */
using QuadeTra.LiveStats.Webapi.Client.Extensions;
using Newtonsoft.Json;
using System.Net.Http;
using System.Text;

namespace QuadeTra.LiveStats.Webapi.Client;

public sealed class RichHttpClient : IRichHttpClient
{
    private readonly ICommandRunner _internalCommandRunner;

    public RichHttpClient(ICommandRunner internalCommandRunner) => _internalCommandRunner = internalCommandRunner;

    public Task<T> Get<T>(
        Command command,
        IReadOnlyDictionary<string, string> defaultHeaders = null,
        CancellationToken cancellationToken = default)
        where T : class =>
        _internalCommandRunner.RunCommand<T>(
            command,
            HttpMethod.Get,
            (request, _, _) => ConfigureCommandRequestAsync(request, defaultHeaders),
            cancellationToken);

    public Task<T> Post<T>(
        Command command,
        object content,
        IReadOnlyDictionary<string, string> defaultHeaders = null,
        CancellationToken cancellationToken = default)
        where T : class =>
        _internalCommandRunner.RunCommand<T>(
            command,
            HttpMethod.Post,
            (request, jsonSettings, _) => ConfigureCommandRequestAsync(request, defaultHeaders, CreateStringContent(content, jsonSettings)),
            cancellationToken);

    /// <summary>
    /// Sends a POST with no body and deserializes the reply into T.
    /// </summary>
    public Task<T> Post<T>(
        Command command,
        IReadOnlyDictionary<string, string> defaultHeaders = null,
        CancellationToken cancellationToken = default)
        where T : class =>
        _internalCommandRunner.RunCommand<T>(
            command,
            HttpMethod.Post,
            (request, _, _) => ConfigureCommandRequestAsync(request, defaultHeaders),
            cancellationToken);

    public Task Post(
        Command command,
        object content,
        IReadOnlyDictionary<string, string> defaultHeaders = null,
        CancellationToken cancellationToken = default)
        => _internalCommandRunner.RunCommand(command, HttpMethod.Post, (request, jsonSettings, _)
            => ConfigureCommandRequestAsync(request, defaultHeaders, CreateStringContent(content, jsonSettings)), cancellationToken);

    /// <summary>
    /// A string argument binds to this overload rather than the object one, so it is sent unchanged
    /// as UTF-8 text/plain instead of being JSON-encoded.
    /// </summary>
    public Task Post(
        Command command,
        string content,
        IReadOnlyDictionary<string, string> defaultHeaders = null,
        CancellationToken cancellationToken = default)
        => _internalCommandRunner.RunCommand(command, HttpMethod.Post, (request, _, _)
            => ConfigureCommandRequestAsync(request, defaultHeaders, new StringContent(content, Encoding.UTF8, "text/plain")), cancellationToken);

    /// <summary>
    /// JSON body in, raw response text out, with no deserialization or null check.
    /// </summary>
    public Task<string> PostWithStringResponse(
        Command command,
        object content,
        IReadOnlyDictionary<string, string> defaultHeaders = null,
        CancellationToken cancellationToken = default)
        => _internalCommandRunner.RunCommandAsString(command, HttpMethod.Post, (request, jsonSettings, _)
            => ConfigureCommandRequestAsync(request, defaultHeaders, CreateStringContent(content, jsonSettings)), cancellationToken);

    public Task Put(
        Command command,
        object content,
        IReadOnlyDictionary<string, string> defaultHeaders = null,
        CancellationToken cancellationToken = default)
        => _internalCommandRunner.RunCommand(command, HttpMethod.Put, (request, jsonSettings, _)
            => ConfigureCommandRequestAsync(request, defaultHeaders, CreateStringContent(content, jsonSettings)), cancellationToken);

    /// <summary>
    /// PATCH is built from its method-name string.
    /// </summary>
    public Task Patch(
        Command command,
        object content,
        IReadOnlyDictionary<string, string> defaultHeaders = null,
        CancellationToken cancellationToken = default)
        => _internalCommandRunner.RunCommand(command, new HttpMethod("PATCH"), (request, jsonSettings, _)
            => ConfigureCommandRequestAsync(request, defaultHeaders, CreateStringContent(content, jsonSettings)), cancellationToken);

    public Task Delete(
        Command command,
        IReadOnlyDictionary<string, string> defaultHeaders = null,
        CancellationToken cancellationToken = default)
        => _internalCommandRunner.RunCommand(command, HttpMethod.Delete, (request, _, _)
            => ConfigureCommandRequestAsync(request, defaultHeaders), cancellationToken);

    /// <summary>
    /// Expects a JSON body in the reply; an empty one makes the runner throw WebapiObjectException
    /// and retry.
    /// </summary>
    public Task<T> Delete<T>(
        Command command,
        IReadOnlyDictionary<string, string> defaultHeaders = null,
        CancellationToken cancellationToken = default)
        where T : class =>
        _internalCommandRunner.RunCommand<T>(
            command,
            HttpMethod.Delete,
            (request, _, _) => ConfigureCommandRequestAsync(request, defaultHeaders),
            cancellationToken);

    /// <summary>
    /// Completes synchronously. Null headers or null content leave the request unchanged, so GET
    /// and DELETE send no body.
    /// </summary>
    private static Task ConfigureCommandRequestAsync(
        HttpRequestMessage request,
        IReadOnlyDictionary<string, string> headers,
        HttpContent content = null)
    {
        if (headers != null)
        {
            request.Headers.SetHeaders(headers);
        }

        if (content != null)
        {
            request.Content = content;
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Runs when the runner invokes the lambda, so each attempt gets fresh content; the earlier
    /// content was disposed along with its request.
    /// </summary>
    private static StringContent CreateStringContent(object content, JsonSerializerSettings jsonSettings)
        => new StringContent(JsonConvert.SerializeObject(content, jsonSettings), Encoding.UTF8, "application/json");
}
