/*
 * Sets up a JSON message serializer over the executing assembly that writes camelCase property
 * names, adds no type metadata and leaves out null values.
 */
using System.Reflection;
using QuadeTra.LiveStats.InVenueFeed.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed
{
    public class BasketballMessageSerializer : JsonMessageSerializer
    {
        public BasketballMessageSerializer()
            : base(new[] { Assembly.GetExecutingAssembly() })
        {
            Settings.ContractResolver = new CamelCasePropertyNamesContractResolver();
            Settings.TypeNameHandling = TypeNameHandling.None;
            Settings.NullValueHandling = NullValueHandling.Ignore;
            // Date-looking strings stay strings instead of being parsed into DateTime values.
            Settings.DateParseHandling = DateParseHandling.None;
        }
    }
}
