using System.Net.Http;

namespace QuadeTra.LiveStats.Webapi.Client.Adapters;

/// <summary>
/// The source of HttpClients for data calls (Create()) and for the login calls (Create(name)).
/// </summary>
public interface IHttpClientFactory
{
    HttpClient Create();

    HttpClient Create(string name);
}
