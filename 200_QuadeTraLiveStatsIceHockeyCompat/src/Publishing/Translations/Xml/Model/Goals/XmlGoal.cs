/*
 * Attribute-only XML shape for one scored goal, carrying the scorer, up to two assisting players
 * with season counts, and both teams' on-ice strength and jersey lists. XmlSerializer omits string
 * attributes that are null but always writes the int attributes.
 */
using System.Xml.Serialization;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Common;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Goals
{
    public class XmlGoal
    {
        [XmlAttribute(AttributeName = "number")]
        public int SequenceNumber { get; set; }

        [XmlAttribute(AttributeName = "vh")]
        public XmlHomeAway ScoringTeamHomeAway { get; set; }

        [XmlAttribute(AttributeName = "id")]
        public string TeamShortCode { get; set; }

        [XmlAttribute(AttributeName = "prd")]
        public int PeriodSequenceNumber { get; set; }

        [XmlAttribute(AttributeName = "time")]
        public string Time { get; set; }

        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string ScorerFullName { get; set; }

        [XmlAttribute(AttributeName = "seasong")]
        public int SeasonGoalsCount { get; set; }

        [XmlAttribute(AttributeName = "assist1")]
        public string FirstAssistingPlayerFullName { get; set; }

        [XmlAttribute(AttributeName = "assist2")]
        public string SecondAssistingPlayerFullName { get; set; }

        /// <summary>
        /// The int counts have no Specified companion. With no second assist, assist2 drops out,
        /// but seasona2 still appears, as 0 if left unset.
        /// </summary>
        [XmlAttribute(AttributeName = "seasona1")]
        public int FirstAssistingPlayerSeasonAssistsCount { get; set; }

        [XmlAttribute(AttributeName = "seasona2")]
        public int SecondAssistingPlayerSeasonAssistsCount { get; set; }

        [XmlAttribute(AttributeName = "vstrength")]
        public int AwayTeamPlayersOnIceCount { get; set; }

        [XmlAttribute(AttributeName = "hstrength")]
        public int HomeTeamPlayersOnIceCount { get; set; }

        [XmlAttribute(AttributeName = "vonice")]
        public string AwayTeamPlayersOnIceJerseyNumbers { get; set; }

        [XmlAttribute(AttributeName = "honice")]
        public string HomeTeamPlayersOnIceJerseyNumbers { get; set; }

        /// <summary>
        /// XmlIgnore keeps this order value on the object for code that holds it, while leaving it
        /// out of the XML.
        /// </summary>
        [XmlIgnore]
        public int ActionOrderNumber { get; set; }
    }
}
