/*
 * The leadchanges element: one leadchange child per LeadChange entry, plus ties and leads
 * attributes on the element itself.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Xml.Serialization;

    public class LeadChanges
    {
        [XmlElement("leadchange")]
        public LeadChange[] LeadChange { get; set; }

        [XmlAttribute(AttributeName = "ties")]
        public int Ties { get; set; }

        [XmlAttribute(AttributeName = "leads")]
        public int Leads { get; set; }
    }
}
