/*
 * Serializes the game to indented UTF-8 XML with no byte order mark, no XML declaration and no
 * namespace attributes. Empty elements are written as separate start and end tags instead of
 * self-closing tags. Each instance reuses one XmlSerializer for every build.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts;
using Game = QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts.Game;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing
{
    public class StatCrewXmlContentBuilder : IOutputContentBuilder
    {
        private readonly XmlSerializer serializer = new XmlSerializer(typeof(Game));

        /// <summary>
        /// Mapping only the empty prefix to the empty namespace stops the serializer from adding
        /// xsi and xsd declarations to the root element.
        /// </summary>
        private readonly XmlSerializerNamespaces xmlNamespaces = new XmlSerializerNamespaces(new[] { new XmlQualifiedName("", "") });

        public class FullElementXmlTextWriter : XmlTextWriter
        {
            public FullElementXmlTextWriter(TextWriter w)
                : base(w)
            {
                Formatting = Formatting.Indented;
            }

            public override void WriteEndElement()
            {
                // Writes an empty element as a start tag and an end tag instead of a self-closing
                // tag.
                base.WriteFullEndElement();
            }

            /// <summary>
            /// Left empty so that the serializer's request for a document start writes no XML
            /// declaration.
            /// </summary>
            public override void WriteStartDocument()
            {
            }
        }

        public byte[] BuildOutputContent(Game game)
        {
            using (var memoryStream = new MemoryStream())
            {
                // The encoding is created without a byte order mark, so the output starts directly
                // with the root element.
                using (var sw = new StreamWriter(memoryStream, new UTF8Encoding(false)))
                using(var xw = new FullElementXmlTextWriter(sw))
                {
                    serializer.Serialize(xw, game, xmlNamespaces);
                }

                // The writers are disposed first, which flushes them into the stream; ToArray
                // still works after the MemoryStream has been closed.
                return memoryStream.ToArray();
            }
        }
    }
}
