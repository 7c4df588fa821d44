/*
 * Groups one period's items under number and text attributes and a mixed sequence of child
 * elements. The runtime type of each QuarterItems entry picks its element name, so a PlayElement
 * becomes play and a ScoreElement becomes score, in array order. A subtype that is not listed
 * cannot be serialized, and on reading each name maps back to its type.
 */
using System.Xml.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Team;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays
{
    public class QuarterElement
    {
        [XmlAttribute(AttributeName = "number")]
        public int PeriodNumber { get; set; }
        [XmlAttribute(AttributeName = "text")]
        public string PeriodText { get; set; }
        [XmlElement("play", typeof(PlayElement))]
        [XmlElement("comment", typeof(CommentElement))]
        [XmlElement("drivesum", typeof(DriveSummaryElement))]
        [XmlElement("drivestart", typeof(DriveStartElement))]
        [XmlElement("score", typeof(ScoreElement))]
        [XmlElement("endqtr", typeof(QuarterEndElement))]
        [XmlElement("qtrsummary", typeof(Models.Team.QuarterSummary))]
        public PlayByPlayBaseElement[] QuarterItems { get; set; }

    }
}
