/*
 * Attribute-only XML shape for a penalty shot attempt, naming the shooter by jersey and name, the
 * result and the goalie faced. Null strings are left out, while prd and result are always written.
 */
using System.Xml.Serialization;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Common;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.PenaltyShots
{
    public class XmlPenaltyShot
    {
        [XmlAttribute(AttributeName = "vh")]
        public XmlHomeAway TeamAdvantage { get; set; }

        [XmlAttribute(AttributeName = "id")]
        public string TeamShortCode { get; set; }

        [XmlAttribute(AttributeName = "prd")]
        public int PeriodNumber { get; set; }

        [XmlAttribute(AttributeName = "time")]
        public string GameClock { get; set; }

        [XmlAttribute(AttributeName = "uni")]
        public string AttackerJerseyNumber { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string AttackerFullName { get; set; }

        [XmlAttribute(AttributeName = "result")]
        public XmlPenaltyShotResult Result { get; set; }

        /// <summary>
        /// The goalie is identified by name only, with no jersey attribute, unlike the attacker.
        /// </summary>
        [XmlAttribute(AttributeName = "goalie")]
        public string GoalieFullName { get; set; }
    }
}
