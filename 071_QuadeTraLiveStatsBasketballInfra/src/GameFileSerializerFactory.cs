/*
 * Creates the JSON serializers for game files. Only the default format is supported; asking for
 * the version-zero serializer always throws NotSupportedException.
 */
using System;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.RemoteStorage.Utils;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN
{
    public class GameFileSerializerFactory : IGameFileSerializerFactory
    {
        public JsonSerializer CreateDefaultSerializer()
        {
            // Copies the common settings into a new settings object before setting the binder, so
            // the shared default settings keep their own binder.
            return JsonSerializer.Create(new JsonSerializerSettings(CommonSerializerSettings.DefaultSerializerSettings)
                { SerializationBinder = new ProgramTypesSerializationBinder() });
        }

        public JsonSerializer CreateVersionZeroSerializer()
        {
            // The message names the application through BasketballApplicationMetadata.Instance.
            throw new NotSupportedException("Not applicable to " + BasketballApplicationMetadata.Instance.ApplicationDisplayName + ".");
        }
    }
}
