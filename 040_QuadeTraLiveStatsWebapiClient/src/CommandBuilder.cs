/*
 * Builds Command instances by joining a base URL, fetched from the delegate on every Build call,
 * with a relative path. It copies the three header flags stored by the fluent With methods. The
 * flags stay on the builder, so reusing one instance keeps whatever was last set.
 */
namespace QuadeTra.LiveStats.Webapi.Client;

public sealed class CommandBuilder
{
    private const string Slash = "/";

    private readonly Func<string> _getBaseUrl;

    public CommandBuilder(Func<string> getBaseUrl) => _getBaseUrl = getBaseUrl;

    private bool _isApiKeyRequired;

    private bool _isAuthenticationRequired;

    private bool _isAuthenticationOptional;

    public CommandBuilder WithApiKeyRequired(bool value)
    {
        _isApiKeyRequired = value;
        return this;
    }

    public CommandBuilder WithAuthenticationRequired(bool value)
    {
        _isAuthenticationRequired = value;
        return this;
    }

    public CommandBuilder WithAuthenticationOptional(bool value)
    {
        _isAuthenticationOptional = value;
        return this;
    }

    public Command Build(string url)
    {
        var baseUrl = _getBaseUrl.Invoke();

        // A missing trailing slash is added so the path becomes a child segment: a base ending in
        // "v1" plus "games" gives "v1/games", not "v1games".
        if (!baseUrl.EndsWith(Slash))
        {
            baseUrl += Slash;
        }

        return new Command(new Uri(baseUrl + url))
        {
            IsAuthenticationRequired = _isAuthenticationRequired,
            IsAuthenticationOptional = _isAuthenticationOptional,
            IsApiKeyRequired = _isApiKeyRequired
        };
    }
}
