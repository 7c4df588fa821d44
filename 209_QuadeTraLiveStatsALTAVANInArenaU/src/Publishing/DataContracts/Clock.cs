/*
 * Serializes a clock reading as the time attribute, kept as text.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Publishing.DataContracts
{
    public class Clock
    {
        [XmlAttribute(AttributeName = "time")]
        public string Time { get; set; }
    }
}
