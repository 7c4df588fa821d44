/*
 * Builds Json.Net serializers for game files: the default serializer starts from a copy of the
 * shared settings with a ProgramTypesSerializationBinder. The version-zero serializer uses the
 * shared settings with a pessimistic FibaNamespaceSerializationBinder, aimed at the assemblies
 * holding GameFile and GameActionEventDto.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataTransfer;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.RemoteStorage.Utils;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure.Fiba
{
    public sealed class FibaGameFileSerializerFactory : IGameFileSerializerFactory
    {
        public JsonSerializer CreateDefaultSerializer()
        {
            return JsonSerializer.Create(new JsonSerializerSettings(CommonSerializerSettings.DefaultSerializerSettings)
                { SerializationBinder = new ProgramTypesSerializationBinder() });
        }

        public JsonSerializer CreateVersionZeroSerializer()
        {
            var serializerSettings = CommonSerializerSettings.DefaultSerializerSettings;
            // Pessimistic resolution rewrites legacy "Fiba." names before any bind attempt, rather
            // than only after the written name fails to bind.
            serializerSettings.SerializationBinder = new FibaNamespaceSerializationBinder(
                FibaNamespaceSerializationBinder.ResolutionStrategy.Pessimistic,
                typeof(GameFile).Assembly,
                typeof(GameActionEventDto).Assembly);
            return JsonSerializer.Create(serializerSettings);
        }
    }
}
