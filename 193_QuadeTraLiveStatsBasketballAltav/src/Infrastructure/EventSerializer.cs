using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure
{
    /// <summary>
    /// Event DTOs as JSON: "$type" where the runtime type differs from the declared one, enums by name.
    /// </summary>
    public class EventSerializer : EventSerializerBase
    {
        public EventSerializer()
            : base(new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto,
                Converters = new List<JsonConverter> { new StringEnumConverter() }
            })
        {
        }
    }
}
