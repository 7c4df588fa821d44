/*
 * Attribute-only XML shape for a goalie change. XmlSerializer writes each property as the short
 * attribute named on it, leaves a string attribute out when its value is null, and always writes
 * prd.
 */
using System.Xml.Serialization;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Common;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.GoalieChanges
{
    public class XmlGoalieChange
    {
        [XmlAttribute(AttributeName = "vh")]
        public XmlHomeAway TeamAdvantage { get; set; }

        [XmlAttribute(AttributeName = "id")]
        public string TeamCode { get; set; }

        [XmlAttribute(AttributeName = "prd")]
        public int PeriodNumber { get; set; }

        [XmlAttribute(AttributeName = "time")]
        public string GameClock { get; set; }

        [XmlAttribute(AttributeName = "uni")]
        public string GoalieJerseyNumber { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string GoalieFullName { get; set; }
    }
}
