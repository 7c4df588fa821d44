using System.Reflection;
using QuadeTra.LiveStats.InVenueFeed.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed
{
    /// <summary>
    /// This class serializes the different message types received by the Volleyball feed
    /// Inherits JsonMessageSerializer class to serialize messages to Json and registers the message contracts of this assembly
    /// </summary>
    public class VolleyballMessageSerializer : JsonMessageSerializer
    {
        public VolleyballMessageSerializer() :
            base(Assembly.GetExecutingAssembly())
        {
            // Property names go out camel-cased, while DataMember names on the contracts fix the
            // wire names of those members.
            Settings.ContractResolver = new CamelCasePropertyNamesContractResolver();
            // No type names are written or read, so the message kind comes from the MessageType
            // attribute rather than from the payload.
            Settings.TypeNameHandling = TypeNameHandling.None;
            // Null members are left out when writing and skipped when reading, so nullable fields
            // stay null if absent.
            Settings.NullValueHandling = NullValueHandling.Ignore;
            // Date-like strings stay strings, which keeps TimeActual and similar fields exactly as
            // sent.
            Settings.DateParseHandling = DateParseHandling.None;
        }
    }
}
