// Replacement of Web API 2's formatter collection (System.Net.Http.Formatting, not served by any
// registry): the Json.NET settings that UseWebApi gives ASP.NET Core's Newtonsoft formatter, and the media
// types of the XML formatter, which this host does not serve.
using System.Collections.ObjectModel;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace System.Net.Http.Formatting
{
    public class MediaTypeFormatterCollection
    {
        public JsonMediaTypeFormatter JsonFormatter { get; } = new JsonMediaTypeFormatter();

        public XmlMediaTypeFormatter XmlFormatter { get; } = new XmlMediaTypeFormatter();
    }

    public class JsonMediaTypeFormatter
    {
        public JsonSerializerSettings SerializerSettings { get; set; } = new JsonSerializerSettings { ContractResolver = new DefaultContractResolver() };
    }

    public class XmlMediaTypeFormatter
    {
        public Collection<MediaTypeHeaderValue> SupportedMediaTypes { get; } = new Collection<MediaTypeHeaderValue>
        {
            new MediaTypeHeaderValue("application/xml"),
            new MediaTypeHeaderValue("text/xml")
        };
    }
}
