/*
 * Builds Json.NET settings and passes them to the base event serializer through its constructor,
 * so polymorphic events keep their type names and enums are written as strings.
 */
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure
{
    public class EventSerializer : EventSerializerBase
    {
        public EventSerializer()
            : base(CreateSerializerSettings())
        {
        }
        private static JsonSerializerSettings CreateSerializerSettings()
        {
            var settings = new JsonSerializerSettings();

            // Auto writes a $type name only when an object's runtime type differs from its
            // declared type.
            settings.TypeNameHandling = TypeNameHandling.Auto;

            settings.Converters = new List<JsonConverter> { new StringEnumConverter() };

            // The binder receives the assembly that contains the event DTOs.
            settings.SerializationBinder = new AltavelNamespaceSerializationBinder(new[] { typeof(GameActionEventDto).Assembly });

            return settings;
        }
    }
}
