/*
 * Supplies JSON serializers: the default one for headed files and another for version-zero files.
 */
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public interface IGameFileSerializerFactory
    {
        JsonSerializer CreateDefaultSerializer();
        JsonSerializer CreateVersionZeroSerializer();
    }
}
