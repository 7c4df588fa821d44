/*
 * Models scoring events for XML output. Score carries one event, including the scoring team,
 * quarter, clock, play details, conversion attempt, drive figures, both team scores and a drive
 * index that links it to drive elements. ScoresArray writes a set of Score objects as repeated
 * score elements. Default-value attributes keep optional fields out of the XML when they hold
 * their defaults.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Scores
{
    public class Score
    {
        [XmlAttribute(AttributeName = "vh")]
        public VisitorHome Team { get; set; }

        [XmlAttribute(AttributeName = "team")]
        public string TeamShortCode { get; set; }

        [XmlAttribute(AttributeName = "qtr")]
        public int Quarter { get; set; }

        [XmlAttribute(AttributeName = "clock")]
        public string GameClock { get; set; }

        [XmlAttribute(AttributeName = "type")]
        public ScoringType ScoringType { get; set; }

        [XmlAttribute(AttributeName = "how")]
        [DefaultValue(TouchdownScoringType.None)]
        public TouchdownScoringType TouchdownScoringType { get; set; } = TouchdownScoringType.None;

        [XmlAttribute(AttributeName = "yds")]
        public int ScoringPlayDistance { get; set; }

        [XmlAttribute(AttributeName = "scorer")]
        public string Scorer { get; set; }

        [XmlAttribute(AttributeName = "passer")]
        public string Passer { get; set; }

        [XmlAttribute(AttributeName = "patby")]
        public string PatAttemptedBy { get; set; }

        [XmlAttribute(AttributeName = "pattype")]
        public string PatType { get; set; }

        [XmlAttribute(AttributeName = "patres")]
        public string PatResult { get; set; }

        [XmlAttribute(AttributeName = "plays")]
        [DefaultValue(0)]
        public int DrivePlayCount { get; set; }

        [XmlAttribute(AttributeName = "drive")]
        [DefaultValue(0)]
        public int DriveDistance { get; set; }

        [XmlAttribute(AttributeName = "top")]
        public string TimeOfPossession { get; set; }

        [XmlAttribute(AttributeName = "vscore")]
        public int VisitorScore { get; set; }

        [XmlAttribute(AttributeName = "hscore")]
        public int HomeScore { get; set; }

        [XmlAttribute(AttributeName = "driveindex")]
        public int DriveSequenceNumber { get; set; }
    }

    public class ScoresArray
    {
        /// <summary>
        /// XmlElement on an array writes each item as a sibling score element directly under the
        /// parent, with no wrapping element.
        /// </summary>
        [XmlElement(ElementName = "score")]
        public Score[] Scores { get; set; }
    }

}
