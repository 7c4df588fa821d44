/*
 * Serializes a single text attribute; a null Text leaves the attribute out of the element.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    public class Comment
    {
        [XmlAttribute(AttributeName = "text")]
        public string Text { get; set; }
    }
}
