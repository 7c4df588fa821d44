/*
 * Defines an XML note element, which carries its text in a text attribute.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
    public class Note
    {
        [XmlAttribute(AttributeName = "text")]
        public string Text { get; set; }
    }
}
