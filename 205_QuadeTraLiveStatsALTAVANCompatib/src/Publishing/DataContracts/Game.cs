/*
 * Defines the root bbgame XML document built by the aggregator. It holds venue, status, teams,
 * per-period summaries and plays as child elements, and source, tool version, format version and
 * generation time as attributes.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
    [XmlRoot(ElementName = "bbgame")]
    public class Game
    {
        [XmlElement(ElementName = "venue")]
        public Venue Venue { get; set; }

        [XmlElement(ElementName = "status")]
        public Status Status { get; set; }

        /// <summary>
        /// Because this is an XmlElement on an array, each team is written as its own team element
        /// directly under bbgame, with no wrapping element.
        /// </summary>
        [XmlElement(ElementName = "team")]
        public Team[] Teams { get; set; }

        [XmlElement(ElementName = "byprdsummaries")]
        public ByPeriodSummaries ByPeriodSummaries { get; set; }

        [XmlElement(ElementName = "plays")]
        public Plays Plays { get; set; }

        [XmlAttribute(AttributeName = "source")]
        public string Source { get; set; }

        [XmlAttribute(AttributeName = "toolVersion")]
        public string ToolVersion { get; set; }

        [XmlAttribute(AttributeName = "version")]
        public string Version { get; set; }

        [XmlAttribute(AttributeName = "generated")]
        public string Generated { get; set; }
    }
}
