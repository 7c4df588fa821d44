/*
 * Fetches a token response asynchronously for a given token request.
 */
using System.Threading.Tasks;
using QuadeTra.LiveStats.RemoteData.Ably.Models;

namespace QuadeTra.LiveStats.RemoteData.Ably.Interfaces;

public interface ITokenProvider
{
    Task<TokenResponse> GetToken(TokenRequest request);
}
