using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    /// <summary>
    /// One shootout kick, written as a "shootout" element.
    /// </summary>
    public class PenaltyShootout
    {
        [XmlAttribute(AttributeName = "vh")]
        public HomeAway HomeAway { get; set; }

        [XmlAttribute(AttributeName = "id")]
        public string TeamId { get; set; }

        [XmlAttribute(AttributeName = "uni")]
        public string ShirtNumber { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string FullName { get; set; }

        /// <summary>
        /// The serializer reads this XxxSpecified flag, so the result attribute is left out while
        /// Outcome is Empty.
        /// </summary>
        [XmlIgnore]
        public bool OutcomeSpecified => Outcome != PenaltyShootoutOutcome.Empty;

        [XmlAttribute(AttributeName = "result")]
        public PenaltyShootoutOutcome Outcome { get; set; }
    }
}
