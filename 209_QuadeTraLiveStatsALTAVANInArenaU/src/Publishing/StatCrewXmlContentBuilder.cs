/*
 * Serializes a game as indented UTF-8 XML with no byte-order mark, no XML declaration and no
 * namespace declarations. Every element gets an explicit end tag instead of being self-closed. The
 * serializer is built once per builder instance and reused for every game.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Publishing
{
    public class StatCrewXmlContentBuilder : IOutputContentBuilder
    {
        private readonly XmlSerializer serializer = new(typeof(Game));
        private readonly XmlSerializerNamespaces xmlNamespaces = new(new[] { new XmlQualifiedName(string.Empty, string.Empty) });

        public byte[] BuildOutputContent(Game game)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (var writer = new StreamWriter(memoryStream, new UTF8Encoding(false)))
                using (var xmlWriter = new FullElementXmlTextWriter(writer))
                {
                    serializer.Serialize(xmlWriter, game, xmlNamespaces);
                }

                // The writers are disposed first so that buffered output is flushed. ToArray still
                // returns the contents after the stream has been closed.
                return memoryStream.ToArray();
            }
        }

        public class FullElementXmlTextWriter : XmlTextWriter
        {
            public FullElementXmlTextWriter(TextWriter w)
                : base(w)
            {
                Formatting = Formatting.Indented;
            }

            public override void WriteEndElement()
            {
                WriteFullEndElement();
            }
            
            public override void WriteStartDocument()
            {
            }
        }
    }
}
