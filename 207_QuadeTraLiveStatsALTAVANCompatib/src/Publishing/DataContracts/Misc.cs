/*
 * The misc element, whose bhe and pts attributes are strings, so a null value leaves that
 * attribute out.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Xml.Serialization;

    public class Misc
    {
        [XmlAttribute(AttributeName = "bhe")]
        public string BallHandlingErrors { get; set; }

        [XmlAttribute(AttributeName = "pts")]
        public string Points { get; set; }
    }
}
