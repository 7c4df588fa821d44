/*
 * Supplies Newtonsoft.Json serializers for game files: the default one uses the shared settings
 * plus a ProgramTypesSerializationBinder, and the version-zero one is refused.
 */
using System;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.RemoteStorage.Utils;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure.Altavan
{
    public sealed class AltavanGameFileSerializerFactory : IGameFileSerializerFactory
    {
        private readonly IApplicationMetadata _applicationMetadata;

        public AltavanGameFileSerializerFactory(IApplicationMetadata applicationMetadata)
        {
            _applicationMetadata = applicationMetadata;
        }

        public JsonSerializer CreateDefaultSerializer()
        {
            // Builds a new settings object from the shared defaults, so assigning the binder here
            // leaves the shared defaults used elsewhere unchanged.
            return JsonSerializer.Create(new JsonSerializerSettings(CommonSerializerSettings.DefaultSerializerSettings)
                { SerializationBinder = new ProgramTypesSerializationBinder() });
        }

        public JsonSerializer CreateVersionZeroSerializer()
        {
            // Always throws, with the application's display name in the message, so callers must
            // not request a version-zero serializer from this factory.
            throw new NotSupportedException($"Not applicable to {_applicationMetadata.ApplicationDisplayName}.");
        }
    }
}
