/*
 * Defines the XML clock element, which carries its time in a time attribute.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
    public class Clock
    {
        [XmlAttribute(AttributeName = "time")]
        public string Time { get; set; }
    }
}
