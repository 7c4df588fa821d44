/*
 * Builds a Pulsar client authentication handler for a given fixture id, asynchronously.
 */
namespace QuadeTra.LiveStats.DataPlatform.Authentication;

public interface IClientAuthHandlerProvider
{
    Task<global::Pulsar.Client.Api.Authentication> GetAuthenticationHandlerAsync(string fixtureId);
}
