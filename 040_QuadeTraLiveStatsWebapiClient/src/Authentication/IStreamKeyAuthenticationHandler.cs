using QuadeTra.LiveStats.Webapi.Client.Authentication.Models;

namespace QuadeTra.LiveStats.Webapi.Client.Authentication;

/// <summary>
/// Trades the stream key request for a token; IsAuthenticated(request) holds only for the same
/// request.
/// </summary>
public interface IStreamKeyAuthenticationHandler : IAuthenticationHandler
{
    StreamKeyAuthenticationRequest? Request { get; set; }

    bool IsAuthenticated(StreamKeyAuthenticationRequest request);
}
