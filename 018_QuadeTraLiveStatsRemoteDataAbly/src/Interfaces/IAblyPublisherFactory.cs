/*
 * Creates a non-generic publisher for one fixture from Ably settings.
 */
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.RemoteData.Ably.Interfaces;

public interface IAblyPublisherFactory
{
    IAblyPublisher Create(string fixtureId, int? sportId, IOptions<AblyConfig> options);
}
