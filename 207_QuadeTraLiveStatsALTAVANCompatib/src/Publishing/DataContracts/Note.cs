/*
 * One note element; Text starts empty so its text attribute is written even if never set, where
 * null would omit it.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Xml.Serialization;

    public class Note
    {
        [XmlAttribute(AttributeName = "text")]
        public string Text { get; set; } = string.Empty;
    }
}
