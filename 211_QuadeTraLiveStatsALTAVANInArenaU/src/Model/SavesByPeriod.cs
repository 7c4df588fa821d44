/*
 * Holds one period's save count, written as a savesbyprd element by PlayerGoalieStats and
 * GoalieSummary.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class SavesByPeriod
    {
        [XmlAttribute(AttributeName = "saves")]
        public int Saves { get; set; }

        [XmlAttribute(AttributeName = "prd")]
        public int PeriodNumber { get; set; }
    }
}
