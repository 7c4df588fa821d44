/*
 * Builds per-fixture serializers for message keys and for message values, limited to reference
 * types.
 */
namespace QuadeTra.LiveStats.DataPlatform.Serializers;

public interface IPulsarSerializerFactory
{
    IPulsarSerializer<T> CreateKeySerializer<T>(string fixtureId) where T : class;
    IPulsarSerializer<T> CreateValueSerializer<T>(string fixtureId) where T : class;
}
