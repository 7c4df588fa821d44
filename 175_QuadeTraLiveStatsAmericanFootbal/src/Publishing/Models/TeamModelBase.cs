using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models
{
    /// <summary>
    /// The side (visitor or home) an entry belongs to, written as "vh" like the other elements.
    /// </summary>
    public class TeamModelBase
    {
        [XmlAttribute(AttributeName = "vh")]
        public VisitorHome Team { get; set; }
    }
}
