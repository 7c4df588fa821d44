/*
 * Describes one play-by-play event, written as a play element. It derives from PlayBase so
 * PeriodPlayByPlay can list it alongside CurrentPlayScore.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class Play : PlayBase
    {
        [XmlAttribute(AttributeName = "number")]
        public int SequenceNumber { get; set; }

        [XmlAttribute(AttributeName = "vh")]
        public HomeAway HomeAway { get; set; }

        [XmlAttribute(AttributeName = "team")]
        public string Team { get; set; }

        [XmlAttribute(AttributeName = "clock")]
        public string Clock { get; set; }

        [XmlAttribute(AttributeName = "action")]
        public ActionType ActionType { get; set; }

        [XmlAttribute(AttributeName = "text")]
        public string Text { get; set; }

        /// <summary>
        /// The serializer pairs each XxxSpecified property with the property of that name, so
        /// hscore and vscore are written only when ActionType is Goal. For any other play both are
        /// left out, even when they are nonzero.
        /// </summary>
        [XmlIgnore]
        public bool VisitorTeamScoreSpecified => ActionType == ActionType.Goal;

        [XmlAttribute(AttributeName = "hscore")]
        public int HomeTeamScore { get; set; }

        [XmlIgnore]
        public bool HomeTeamScoreSpecified => ActionType == ActionType.Goal;

        [XmlAttribute(AttributeName = "vscore")]
        public int VisitorTeamScore { get; set; }
    }
}
