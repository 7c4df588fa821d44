/*
 * One oncourt entry written entirely as attributes: vh from TeamIndicator, tm from TeamId, uni
 * from Number, and name and libero. A string property that is null leaves its attribute out.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Xml.Serialization;

    public class OnCourt
    {
        [XmlAttribute(AttributeName = "vh")]
        public HomeVisitor TeamIndicator { get; set; }

        [XmlAttribute(AttributeName = "tm")]
        public string TeamId { get; set; }

        [XmlAttribute(AttributeName = "uni")]
        public string Number { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "libero")]
        public string Libero { get; set; }
    }
}
