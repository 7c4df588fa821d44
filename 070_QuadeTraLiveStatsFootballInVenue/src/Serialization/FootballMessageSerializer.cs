/*
 * JSON message serializer that registers this assembly's types. It turns on TypeNameHandling.Auto,
 * which writes a $type name only when an object's runtime type differs from its declared type.
 */
using System.Reflection;
using QuadeTra.LiveStats.InVenueFeed.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Football.InVenueFeed.Serialization
{
    public class FootballMessageSerializer : JsonMessageSerializer
    {
        public FootballMessageSerializer() : base(new[] { Assembly.GetExecutingAssembly() })
        {
            Settings.TypeNameHandling = TypeNameHandling.Auto;
        }
    }
}
