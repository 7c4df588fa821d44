/*
 * Fetches a Token for a fixture id asynchronously; TokenAuthHandlerProvider treats a null result
 * as failure.
 */
using QuadeTra.LiveStats.DataPlatform.Models;

namespace QuadeTra.LiveStats.DataPlatform.Authentication;

public interface IAuthenticationTokenProvider : IDisposable
{
    Task<Token> GetTokenAsync(string fixtureId);
}
