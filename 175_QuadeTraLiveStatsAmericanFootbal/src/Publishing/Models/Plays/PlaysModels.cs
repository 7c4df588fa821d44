/*
 * XML serialization models for play-by-play output: a comment element, a down-and-distance
 * snapshot, and drive start and drive summary elements. Three of them derive from an empty
 * abstract base, giving them a common type. Some attributes (context, driveIndex, poss) are
 * computed on write by joining other properties with commas. Their setters discard the incoming
 * value, so reading XML back never restores those composites. The XmlIgnore properties exist only
 * to feed them.
 */
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays
{
    public class CommentElement : PlayByPlayBaseElement
    {
        [XmlAttribute(AttributeName = "text")]
        public string Text { get; set; }
    }

    public class DownToGoElement
    {
        [XmlAttribute(AttributeName = "hasball")]
        public string HomeVisitorTeamInPossession { get; set; }

        [XmlAttribute(AttributeName = "id")]
        public string TeamCodeInPossession { get; set; }

        [XmlAttribute(AttributeName = "down")]
        public int DownNumber { get; set; }

        [XmlAttribute(AttributeName = "togo")]
        public int YardsToGo { get; set; }

        [XmlAttribute(AttributeName = "spot")]
        public string LineOfScrimmage { get; set; }

        [XmlAttribute(AttributeName = "context")]
        public string Context
        {
            get
            {
                // Uses HomeVisitorLineOfScrimmage, not LineOfScrimmage, for the last part. For
                // example, "H", down 3, 7 to go and "V35" give "H,3,7,V35".
                return $"{HomeVisitorTeamInPossession},{DownNumber},{YardsToGo},{HomeVisitorLineOfScrimmage}";
            }
            // The empty setter lets XmlSerializer handle the property as a read/write attribute; a
            // value read from XML is dropped.
            set
            {
                //ignore
            }
        }

        [XmlAttribute(AttributeName = "qtr")]
        public int Quarter { get; set; }

        [XmlAttribute(AttributeName = "clock")]
        [DefaultValue("")]
        public string Clock { get; set; }

        [XmlAttribute(AttributeName = "vtoh")]
        public int VisitorTimeoutsOnHalf { get; set; }

        [XmlAttribute(AttributeName = "htoh")]
        public int HomeTimeoutsOnHalf { get; set; }

        [XmlAttribute(AttributeName = "lastplay")]
        public string LastPlayByPlayMessage { get; set; }

        [XmlIgnore]
        public string HomeVisitorLineOfScrimmage { get; set; }
    }

    public class DriveStartElement : PlayByPlayBaseElement
    {
        [XmlAttribute(AttributeName = "vh")]
        public VisitorHome Team { get; set; }

        [XmlAttribute(AttributeName = "spot")]
        public string Spot { get; set; }

        [XmlAttribute(AttributeName = "clock")]
        public string Clock { get; set; }

        [XmlAttribute(AttributeName = "driveIndex")]
        public string DriveIndex
        {
            // Drive 4 whose last play is 57 writes "4,57"; the setter drops parsed values, so the
            // two numbers stay unset after deserialization.
            get { return $"{DriveSequenceNo},{LastPlaySequenceNo}"; }
            set{ //ignore
                }
        }

        [XmlAttribute(AttributeName = "poss")]
        public string PossessionContext
        {
            // Takes only the first character of the enum member's name, then adds spot and clock;
            // a null Spot or Clock becomes an empty field.
            get { return $"{Team.ToString().First()},{Spot},{Clock}"; }
            set{ //ignore
                }
        }

        [XmlIgnore]
        public int DriveSequenceNo { get; set; }

        [XmlIgnore]
        public int LastPlaySequenceNo { get; set; }
    }

    public class DriveSummaryElement : PlayByPlayBaseElement
    {

        [XmlAttribute(AttributeName = "plays")]
        public int PlayCount { get; set; }

        [XmlAttribute(AttributeName = "yards")]
        public int YardsGained { get; set; }

        [XmlAttribute(AttributeName = "top")]
        public string TimeOfPossession { get; set; }

        /// <summary>
        /// Written as a plain integer under lowercase "driveindex", unlike the composite
        /// "driveIndex" on DriveStartElement.
        /// </summary>
        [XmlAttribute(AttributeName = "driveindex")]
        public int DriveSequenceNo { get; set; }

        [XmlAttribute(AttributeName = "complete")]
        [DefaultValue(YesNo.No)]
        public YesNo Completed { get; set; }

    }

    /// <summary>
    /// Has no members; it only gives the play-by-play element types a shared base type.
    /// </summary>
    public abstract class PlayByPlayBaseElement
    {
    }
}
