/*
 * Describes the game's rule settings as integer attributes of a rules element: the number and
 * length of regulation periods, the overtime length and the length of each penalty kind.
 */
using System;
using System.Xml.Serialization;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Common;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Venues
{
    public class XmlRules
    {
        [XmlAttribute(AttributeName = "prds")]
        public int RegulationPeriodsCount { get; set; }

        [XmlAttribute(AttributeName = "minutes")]
        public int RegulationPeriodsLength { get; set; }

        [XmlAttribute(AttributeName = "minutesot")]
        public int OvertimePeriodsLength { get; set; }

        [XmlAttribute(AttributeName = "minminor")]
        public int MinorPenaltyLength { get; set; }

        [XmlAttribute(AttributeName = "minmajor")]
        public int MajorPenaltyLength { get; set; }

        /// <summary>
        /// Each penalty length pairs with a penalty kind that XmlPenaltiesSummary counts, from
        /// minor through disqualification.
        /// </summary>
        [XmlAttribute(AttributeName = "minmisc10")]
        public int TenMinuteMisconductPenaltyLength { get; set; }
        
        [XmlAttribute(AttributeName = "minmiscgame")]
        public int GameMisconductPenaltyLength { get; set; }

        [XmlAttribute(AttributeName = "mindisq")]
        public int DisqualificationPenaltyLength { get; set; }

        /// <summary>
        /// Both shootout flags are fixed to No and are written on every rules element. Their
        /// setters throw, so a rules element that contains them cannot be read back into this type.
        /// </summary>
        [XmlAttribute(AttributeName = "shootoutshot")]
        public XmlYesNoNumber IsShotOnGoalCreditedOnShootoutGoal
        {
            get => XmlYesNoNumber.No;
            set => throw new InvalidOperationException();
        }

        /// <summary>
        /// Fixed to No in the same way as shootoutshot.
        /// </summary>
        [XmlAttribute(AttributeName = "shootoutteam")]
        public XmlYesNoNumber IsTeamCreditedWithShootoutGoal
        {
            get => XmlYesNoNumber.No;
            set => throw new InvalidOperationException();
        }
    }
}
