/*
 * Holds a score snapshot that PeriodPlayByPlay writes as a currentscore element among the plays.
 * Both scores are always written, even when 0.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class CurrentPlayScore : PlayBase
    {
        [XmlAttribute(AttributeName = "vscore")]
        public int VisitorTeamScore { get; set; }

        [XmlAttribute(AttributeName = "hscore")]
        public int HomeTeamScore { get; set; }
    }
}
