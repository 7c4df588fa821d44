/*
 * Builds Json.NET serializers for game files from the common settings: the default serializer
 * binds only program types, while the version-zero serializer also maps legacy Altavel-namespace
 * type names onto the two assemblies given here.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.RemoteStorage.Utils;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL
{
    public class GameFileSerializerFactory : IGameFileSerializerFactory
    {
        public JsonSerializer CreateDefaultSerializer()
        {
            return JsonSerializer.Create(new JsonSerializerSettings(CommonSerializerSettings.DefaultSerializerSettings)
                { SerializationBinder = new ProgramTypesSerializationBinder() });
        }

        public JsonSerializer CreateVersionZeroSerializer()
        {
            var serializerSettings = CommonSerializerSettings.DefaultSerializerSettings;
            // Pessimistic rewrites legacy names before binding as written, and only to these two
            // assemblies; the result still passes the program-type check.
            serializerSettings.SerializationBinder = new AltavelNamespaceSerializationBinder(
                AltavelNamespaceSerializationBinder.ResolutionStrategy.Pessimistic,
                typeof(DataTransfer.GameFile).Assembly,
                typeof(DataContracts.Events.GameActionEventDto).Assembly);
            return JsonSerializer.Create(serializerSettings);
        }
    }
}
