/*
 * Requests an Ably access token by turning the incoming token request into a live-access request
 * for the Ably stream type. The token response comes directly from the live-access client.
 */
using System.Threading.Tasks;
using QuadeTra.LiveStats.LiveAccess.Client.V1;
using QuadeTra.LiveStats.LiveAccess.Contracts.V1;
using QuadeTra.LiveStats.RemoteData.Ably.Interfaces;
using QuadeTra.LiveStats.RemoteData.Ably.Models;

namespace QuadeTra.LiveStats.Api;

public sealed class AblyTokenProvider(ILiveAccessClient liveAccessClient) : ITokenProvider
{
    private readonly ILiveAccessClient _liveAccessClient = liveAccessClient;

    public Task<TokenResponse> GetToken(TokenRequest request)
    {
        // The feed type is converted to the live-access enum. Fixture, source, sport and API
        // version are copied over unchanged.
        var liveAccessRequest = new LiveAccessRequest(
            request.FeedType.ToLiveAccessFeedType(),
            request.FixtureId,
            request.Source,
            request.SportId,
            request.SportApiVersion,
            LiveAccessStreamType.Ably);
        return _liveAccessClient.GetLiveAccess<TokenResponse>(liveAccessRequest);
    }
}
