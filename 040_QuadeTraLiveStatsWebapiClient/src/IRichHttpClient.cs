/*
 * Every method sends one Command with the verb it is named after. Headers and cancellation are
 * optional: headers default to null and the token to default, so a caller may pass only the
 * command and, where needed, the content.
 */
namespace QuadeTra.LiveStats.Webapi.Client;

/// <summary>
/// HTTP verbs over one command; extra headers are applied after the authentication headers.
/// </summary>
public interface IRichHttpClient
{
    /// <summary>
    /// GET sends no body; T must be a reference type.
    /// </summary>
    Task<T> Get<T>(Command command, IReadOnlyDictionary<string, string> defaultHeaders = null, CancellationToken cancellationToken = default)
        where T : class;

    Task<T> Post<T>(Command command, object content, IReadOnlyDictionary<string, string> defaultHeaders = null, CancellationToken cancellationToken = default)
        where T : class;

    /// <summary>
    /// This overload posts without content and still returns a typed result.
    /// </summary>
    Task<T> Post<T>(Command command, IReadOnlyDictionary<string, string> defaultHeaders = null, CancellationToken cancellationToken = default)
        where T : class;

    /// <summary>
    /// A string argument binds to the string overload below, since C# prefers the more specific
    /// parameter type over object.
    /// </summary>
    Task Post(Command command, object content, IReadOnlyDictionary<string, string> defaultHeaders = null, CancellationToken cancellationToken = default);

    Task Post(Command command, string content, IReadOnlyDictionary<string, string> defaultHeaders = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns the response as raw text rather than as a typed value.
    /// </summary>
    Task<string> PostWithStringResponse(Command command, object content, IReadOnlyDictionary<string, string> defaultHeaders = null, CancellationToken cancellationToken = default);

    Task Put(Command command, object content, IReadOnlyDictionary<string, string> defaultHeaders = null, CancellationToken cancellationToken = default);

    Task Patch(Command command, object content, IReadOnlyDictionary<string, string> defaultHeaders = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// The untyped form returns no result; the generic form below returns T.
    /// </summary>
    Task Delete(Command command, IReadOnlyDictionary<string, string> defaultHeaders = null, CancellationToken cancellationToken = default);

    Task<T> Delete<T>(Command command, IReadOnlyDictionary<string, string> defaultHeaders = null, CancellationToken cancellationToken = default)
        where T : class;
}
