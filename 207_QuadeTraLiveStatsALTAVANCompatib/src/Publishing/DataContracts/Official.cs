/*
 * An official entry inside the officials list, with a RefereeType title and a name, both written
 * as attributes.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Xml.Serialization;

    public class Official
    {
        [XmlAttribute(AttributeName = "title")]
        public RefereeType Title { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
    }
}
