/*
 * Serializes a Game with XmlSerializer into indented UTF-8 bytes without a byte order mark, XML
 * declaration or namespace attributes. Every element is written with an explicit closing tag. The
 * nested writer enforces the tag and declaration rules, and the serializer and empty namespace set
 * are built once per instance.
 */
using System.IO;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts;
using System.Xml;
using System.Xml.Serialization;
using XmlWriterSettings = System.Xml.XmlWriterSettings;

using System.Text;


namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Volleyball.Publishing
{
    public class StatCrewXmlContentBuilder : IOutputContentBuilder
    {
        public byte[] BuildOutputContent(Game game)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new StreamWriter(stream, new UTF8Encoding(false))) // UTF8 Encoding without BOM
                {
                    using (var xmlWriter = new FullElementXmlTextWriter(writer))
                    {
                        serializer.Serialize(xmlWriter, game, xmlNamespaces);
                    }
                }
                // Read after the writers are disposed, so their buffered text has been flushed;
                // ToArray still works on a closed MemoryStream.
                return stream.ToArray();
            }
        }

        public class FullElementXmlTextWriter : XmlTextWriter
        {
            public FullElementXmlTextWriter(TextWriter w) : base(w)
            {
                Formatting = Formatting.Indented;
            }

            /// <summary>
            /// Empty elements come out as &lt;x&gt;&lt;/x&gt; rather than &lt;x/&gt;.
            /// </summary>
            public override void WriteEndElement()
            {
                base.WriteFullEndElement();
            }

            public override void WriteStartDocument()
            {
                //Not using the start document, the "<?xml version="1.0" encoding="UTF-8"?>" header is not valid for StatCrew
            }
        }

        private readonly XmlSerializer serializer = new XmlSerializer(typeof(Game));
        private readonly XmlSerializerNamespaces xmlNamespaces;

        public StatCrewXmlContentBuilder()
        {
            // An empty prefix and namespace stop XmlSerializer from adding its default xsi and xsd
            // declarations to the root.
            xmlNamespaces = new XmlSerializerNamespaces(new[] { new XmlQualifiedName("", "") });
        }
    }
}
