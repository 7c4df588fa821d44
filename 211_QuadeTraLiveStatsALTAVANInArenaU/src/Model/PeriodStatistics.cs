/*
 * Holds per-period team figures, written as lineprd elements under LineScore. All seven are ints
 * and are always written.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class PeriodStatistics
    {
        /// <summary>
        /// PeriodNumber is the only link to the period. Nothing here ties an entry's array index to
        /// its prd value.
        /// </summary>
        [XmlAttribute(AttributeName = "prd")]
        public int PeriodNumber { get; set; }

        [XmlAttribute(AttributeName = "saves")]
        public int Saves { get; set; }

        [XmlAttribute(AttributeName = "corners")]
        public int Corners { get; set; }

        [XmlAttribute(AttributeName = "score")]
        public int Score { get; set; }

        [XmlAttribute(AttributeName = "shots")]
        public int Shots { get; set; }

        [XmlAttribute(AttributeName = "offsides")]
        public int Offsides { get; set; }

        [XmlAttribute(AttributeName = "fouls")]
        public int Fouls { get; set; }
    }
}
