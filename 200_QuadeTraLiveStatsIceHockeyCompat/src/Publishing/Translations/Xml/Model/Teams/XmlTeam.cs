/*
 * Builds one team's section: identity attributes, a linescore, a lines wrapper holding one line
 * element per lineup, a totals element and a repeated player element for each roster entry.
 */
using System.Xml.Serialization;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Common;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Teams
{
    public class XmlTeam
    {
        [XmlAttribute(AttributeName = "vh")]
        public XmlHomeAway HomeAway { get; set; }

        [XmlAttribute(AttributeName = "id")]
        public string TeamShortCode { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "code")]
        public string TeamCode { get; set; }

        [XmlAttribute(AttributeName = "record")]
        public string Record { get; set; }

        /// <summary>
        /// Rank is kept on the object but is not written.
        /// </summary>
        [XmlIgnore]
        public int Rank { get; set; }

        [XmlElement(ElementName = "linescore")]
        public XmlLineScore LineScore { get; set; }

        /// <summary>
        /// The attributes of each line element come from XmlLineup.WriteXml rather than from
        /// attributes declared on that type.
        /// </summary>
        [XmlArray(ElementName = "lines")]
        [XmlArrayItem("line")]
        public XmlLineup[] Lineups { get; set; }

        [XmlElement(ElementName = "totals")]
        public XmlTotals Totals { get; set; }

        [XmlElement(ElementName = "player")]
        public XmlPlayer[] Players { get; set; }
    }
}
