/*
 * Builds a PulsarSerializer for a message key or value, giving each one a bearer header provider
 * bound to the shared token provider and a fixture id, so schema-registry requests carry
 * credentials for that fixture. Each call makes a new serializer with its own registry client,
 * released by that serializer's Dispose.
 */
using QuadeTra.LiveStats.DataPlatform.Authentication;
using QuadeTra.LiveStats.DataPlatform.Settings;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.DataPlatform.Serializers;

public sealed class PulsarSerializerFactory : IPulsarSerializerFactory
{
    private readonly IOptions<PulsarSettings> _options;
    private readonly IAuthenticationTokenProvider _tokenProvider;

    public PulsarSerializerFactory(IOptions<PulsarSettings> options, IAuthenticationTokenProvider tokenProvider)
    {
        _options = options;
        _tokenProvider = tokenProvider;
    }

    public IPulsarSerializer<T> CreateKeySerializer<T>(string fixtureId)
        where T : class =>
        new PulsarSerializer<T>(_options, Confluent.Kafka.MessageComponentType.Key, new StreamNativeAuthenticationValueHeaderProvider(_tokenProvider, fixtureId));

    public IPulsarSerializer<T> CreateValueSerializer<T>(string fixtureId)
        where T : class =>
        new PulsarSerializer<T>(_options, Confluent.Kafka.MessageComponentType.Value, new StreamNativeAuthenticationValueHeaderProvider(_tokenProvider, fixtureId));
}
