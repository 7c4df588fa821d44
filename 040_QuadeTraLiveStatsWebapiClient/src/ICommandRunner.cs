using Newtonsoft.Json;
using System.Net.Http;

namespace QuadeTra.LiveStats.Webapi.Client;

/// <summary>
/// Sends one command with the given method; configureRequest fills headers and body of each
/// attempt's request.
/// </summary>
public interface ICommandRunner
{
    Task<T> RunCommand<T>(Command command, HttpMethod method, Func<HttpRequestMessage, JsonSerializerSettings, CancellationToken, Task> configureRequest, CancellationToken cancellationToken)
        where T : class;

    Task RunCommand(Command command, HttpMethod method, Func<HttpRequestMessage, JsonSerializerSettings, CancellationToken, Task> configureRequest, CancellationToken cancellationToken);

    Task<string> RunCommandAsString(Command command, HttpMethod method, Func<HttpRequestMessage, JsonSerializerSettings, CancellationToken, Task> configureRequest, CancellationToken cancellationToken);
}
