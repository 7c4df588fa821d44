/*
 * Serializes a Game with XmlSerializer into indented UTF-8 XML that has no declaration, no
 * namespace declarations and no self-closing tags. The serializer and namespace set are created
 * once in the constructor and reused by every BuildOutputContent call.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing
{
    public class StatCrewXmlContentBuilder: IOutputContentBuilder
    {
        private readonly XmlSerializer serializer;
        private readonly XmlSerializerNamespaces xmlNamespaces;

        // replaces the self closing element for full closing element
        public class FullElementXmlTextWriter : XmlTextWriter
        {
            public FullElementXmlTextWriter(TextWriter w) : base(w)
            {
                
                Formatting = Formatting.Indented;
            }

            public override void WriteEndElement()
            {
                // Elements that have attributes but no content also get an explicit end tag.
                base.WriteFullEndElement ();
            }

            public override void WriteStartDocument()
            {
                // bypasses the default header <?xml version="1.0" encoding="utf-8"?>            
            }
        }

        public StatCrewXmlContentBuilder()
        {
            // Building an XmlSerializer for a type is costly, so it is done once per builder
            // instance.
            serializer = new XmlSerializer(typeof(Game));
            xmlNamespaces = new XmlSerializerNamespaces(new[] { new XmlQualifiedName("", "") }); // namespace serialization override, makes the XML to be serialized without namespaces
        }
        

        public byte[] BuildOutputContent(Game game)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (var streamWriter = new StreamWriter(memoryStream, new UTF8Encoding(false))) // don't add BOM
                using (var xmlTextWriter = new FullElementXmlTextWriter(streamWriter))
                {
                    // Leaving the inner using block disposes both writers, which flushes buffered
                    // text into memoryStream before ToArray reads it; ToArray still works on the
                    // closed MemoryStream.
                    serializer.Serialize(xmlTextWriter, game, xmlNamespaces);
                }

                return memoryStream.ToArray();
            }
        }
    }
}
