/*
 * Pairs a RichHttpClient with a CommandBuilder source; every read of CommandBuilder returns a new
 * builder, so flags are not shared between reads, and the base URL is read at Build time.
 */
using QuadeTra.LiveStats.Webapi.Client.Settings;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Webapi.Client;

public sealed class WebapiClient : IWebapiClient
{
    private readonly IOptions<WebapiClientSettings> _options;

    public IRichHttpClient RichHttpClient { get; }

    public CommandBuilder CommandBuilder => new(() => _options.Value.BaseUrl);

    public WebapiClient(IOptions<WebapiClientSettings> options, IRichHttpClient richHttpClient)
    {
        _options = options;
        RichHttpClient = richHttpClient;
    }
}
