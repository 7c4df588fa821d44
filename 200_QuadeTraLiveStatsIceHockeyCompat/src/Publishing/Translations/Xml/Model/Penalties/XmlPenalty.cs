/*
 * Attribute-only XML shape for one penalty: team and period, minutes and clock time, yes/no flags
 * for power play and penalty shot, the penalty type, the players involved and a description.
 * XmlSerializer omits null strings and always writes ints and enums.
 */
using System.Xml.Serialization;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Common;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Penalties
{
    public class XmlPenalty
    {
        [XmlAttribute(AttributeName = "number")]
        public int SequenceNumber { get; set; }

        [XmlAttribute(AttributeName = "vh")]
        public XmlHomeAway TeamAdvantage { get; set; }

        [XmlAttribute(AttributeName = "id")]
        public string TeamCode { get; set; }

        [XmlAttribute(AttributeName = "prd")]
        public int PeriodNumber { get; set; }

        [XmlAttribute(AttributeName = "minutes")]
        public int Minutes { get; set; }

        [XmlAttribute(AttributeName = "time")]
        public string Time { get; set; }

        /// <summary>
        /// Serialized as the XmlYesNo member's XML name rather than as a boolean.
        /// </summary>
        [XmlAttribute(AttributeName = "pp")]
        public XmlYesNo CausesPowerPlay { get; set; }

        /// <summary>
        /// PenaltyTypeTranslator produces values of this enum, with None standing for a penalty
        /// that has no type.
        /// </summary>
        [XmlAttribute(AttributeName = "type")]
        public XmlPenaltyType Type { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string PenaltyPerformingPlayerFullName { get; set; }

        [XmlAttribute(AttributeName = "serving")]
        public string PenaltyServingPlayerFullName { get; set; }

        /// <summary>
        /// This property has no setter and returns null, so it never produces a caller attribute;
        /// the same holds for rule below.
        /// </summary>
        [XmlAttribute(AttributeName = "caller")]
        public string CallingOfficialFullName => null; // This attribute is not covered by the current specs

        [XmlAttribute(AttributeName = "abbrev")]
        public string DescriptionAbbreviation { get; set; }

        [XmlAttribute(AttributeName = "desc")]
        public string Description { get; set; }

        [XmlAttribute(AttributeName = "rule")]
        public string RuleNumberEnforced => null; // This attribute is not covered by the current specs

        [XmlAttribute(AttributeName = "penshot")]
        public XmlYesNo CausesPenaltyShot { get; set; }
    }
}
