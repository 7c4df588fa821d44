/*
 * Holds the live game state, written as the status element of XmlGame: the current period, the
 * clock text and the manualbox flag.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class Status
    {
        [XmlAttribute(AttributeName = "period")]
        public int CurrentPeriod { get; set; }

        [XmlAttribute(AttributeName = "clock")]
        public string GameClock { get; set; }

        [XmlAttribute(AttributeName = "manualbox")]
        public YesNo ManualBox { get; set; }
    }
}
