/*
 * Supplies Json.NET serializers: a default one and one for version-zero game files.
 */
namespace QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling
{
    using Newtonsoft.Json;

    public interface IGameFileSerializerFactory
    {
        JsonSerializer CreateDefaultSerializer();
        JsonSerializer CreateVersionZeroSerializer();
    }
}
