/*
 * One play element within a game set, with serve team, point, sideout, both scores and text
 * written as string attributes.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.ComponentModel;
    using System.Xml.Serialization;

    public class Play : IIdentifiableByHomeVisitor
    {
        /// <summary>
        /// XmlIgnore keeps GameSet and TeamIndicator out of the output; they are in-memory values
        /// only.
        /// </summary>
        [XmlIgnore]
        public int GameSet { get; set; }

        /// <summary>
        /// With DefaultValue(0), XmlSerializer drops the attribute when the value is 0: Number 0
        /// gives no number attribute, and Number 12 gives number="12".
        /// </summary>
        [XmlAttribute(AttributeName = "number")]
        [DefaultValue(0)]
        public int Number { get; set; }

        [XmlAttribute(AttributeName = "serveteam")]
        public string ServeTeam { get; set; }

        [XmlAttribute(AttributeName = "point")]
        public string Point { get; set; }

        [XmlAttribute(AttributeName = "sideout")]
        public string Sideout { get; set; }

        [XmlAttribute(AttributeName = "vscore")]
        public string VisitorScore { get; set; }

        [XmlAttribute(AttributeName = "hscore")]
        public string HomeScore { get; set; }

        [XmlAttribute(AttributeName = "text")]
        public string Text { get; set; }
        
        [XmlIgnore]
        public HomeVisitor TeamIndicator { get; set; }
    }
}
