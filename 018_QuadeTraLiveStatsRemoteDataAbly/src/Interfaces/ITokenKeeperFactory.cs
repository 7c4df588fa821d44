/*
 * Builds a token keeper for one fixture and an optional sport id.
 */
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.RemoteData.Ably.Interfaces;

public interface ITokenKeeperFactory
{
    ITokenKeeper Create(IOptions<AblyConfig> options, string fixtureId, int? sportId);
}
