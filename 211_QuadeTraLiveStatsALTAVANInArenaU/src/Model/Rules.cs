/*
 * Holds game rule settings, written as the rules element of Venue. The three ints are always
 * written, 0 included.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class Rules
    {
        [XmlAttribute(AttributeName = "prds")]
        public int Periods { get; set; }

        [XmlAttribute(AttributeName = "minutes")]
        public int PeriodLength { get; set; }

        [XmlAttribute(AttributeName = "minutesot")]
        public int OvertimeLength { get; set; }
    }
}
