/*
 * Describes the vbgame XML document for System.Xml.Serialization. Venue, status, teams, plays and
 * the other sections become child elements, while source and version details are written as
 * attributes.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "vbgame")]
    public class Game
    {
        [XmlElement(ElementName = "venue")]
        public Venue Venue { get; set; }

        [XmlElement(ElementName = "status")]
        public Status Status { get; set; }

        /// <summary>
        /// XmlElement on an array writes one team element per entry directly under vbgame, with no
        /// wrapping element; a null array writes none.
        /// </summary>
        [XmlElement(ElementName = "team")]
        public Team[] Teams { get; set; }

        [XmlElement(ElementName = "plays")]
        public Plays Plays { get; set; }

        [XmlElement(ElementName = "analysis")]
        public string Analysis { get; set; }

        [XmlElement(ElementName = "leadchanges")]
        public LeadChanges LeadChanges { get; set; }

        [XmlElement(ElementName = "breakdowns")]
        public BreakDown[] BreakDowns { get; set; }

        [XmlElement(ElementName = "oncourtlist")]
        public OnCourtList OnCourtList { get; set; }

        [XmlAttribute(AttributeName = "source")]
        public string Source { get; set; }

        [XmlAttribute(AttributeName = "toolVersion")]
        public string ToolVersion { get; set; }

        [XmlAttribute(AttributeName = "version")]
        public string Version { get; set; }

        /// <summary>
        /// Generated is a plain string, so whatever text is assigned is written unchanged.
        /// </summary>
        [XmlAttribute(AttributeName = "generated")]
        public string Generated { get; set; }
    }
}
