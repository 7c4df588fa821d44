using System.Net.Http;

namespace QuadeTra.LiveStats.Webapi.Client.Adapters;

/// <summary>
/// Hands out the clients of a System.Net.Http factory when one is given, and otherwise one shared
/// HttpClient, since the runners never dispose the clients they get.
/// </summary>
public sealed class HttpClientFactory : IHttpClientFactory
{
    private readonly System.Net.Http.IHttpClientFactory _httpClientFactory;
    private readonly Lazy<HttpClient> _httpClient = new(() => new HttpClient());

    public HttpClientFactory()
    {
    }

    public HttpClientFactory(System.Net.Http.IHttpClientFactory httpClientFactory) => _httpClientFactory = httpClientFactory;

    public HttpClient Create() => _httpClientFactory?.CreateClient() ?? _httpClient.Value;

    public HttpClient Create(string name) => _httpClientFactory?.CreateClient(name) ?? _httpClient.Value;
}
