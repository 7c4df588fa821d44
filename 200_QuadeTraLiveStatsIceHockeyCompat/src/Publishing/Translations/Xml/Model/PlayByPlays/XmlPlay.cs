/*
 * One play-by-play entry. XmlSerializer cannot write a nullable enum as an attribute, so the
 * nullable HomeAway and PowerPlayHomeAway are ignored. They are exposed instead through
 * non-nullable mirror properties, whose Specified flags decide whether vh and pp appear at all.
 */
using System.Xml.Serialization;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Common;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.PlayByPlays
{
    public class XmlPlay : XmlPlayBase
    {
        [XmlAttribute(AttributeName = "number")]
        public int SequenceNumber { get; set; }

        [XmlAttribute(AttributeName = "hscore")]
        public int HomeTeamScore { get; set; }

        [XmlAttribute(AttributeName = "vscore")]
        public int VisitorTeamScore { get; set; }

        [XmlAttribute(AttributeName = "tokens")]
        public string Tokens { get; set; }

        [XmlAttribute(AttributeName = "text")]
        public string Text { get; set; }

        [XmlAttribute(AttributeName = "clock")]
        public string Clock { get; set; }

        [XmlAttribute(AttributeName = "team")]
        public string Team { get; set; }

        [XmlIgnore]
        public XmlHomeAway? HomeAway { get; set; }

        [XmlAttribute(AttributeName = "vh")]
        public XmlHomeAway HomeAwayValue
        {
            get => HomeAway.GetValueOrDefault();
            // The setter exists because XmlSerializer only includes read/write properties. It
            // throws, so deserializing XML that contains vh fails.
            set => throw new System.InvalidOperationException();
        }

        [XmlIgnore]
        public XmlHomeAway? PowerPlayHomeAway { get; set; }

        [XmlAttribute(AttributeName = "pp")]
        public XmlHomeAway PowerPlayHomeAwayValue
        {
            get => PowerPlayHomeAway.GetValueOrDefault();
            set => throw new System.InvalidOperationException();
        }

        [XmlAttribute(AttributeName = "action")]
        public XmlActionType ActionType { get; set; }

        /// <summary>
        /// hscore and vscore appear only for Goal and PenaltyShot actions. For any other action
        /// they are left out, even when nonzero.
        /// </summary>
        [XmlIgnore]
        public bool VisitorTeamScoreSpecified => ActionType == XmlActionType.Goal || ActionType == XmlActionType.PenaltyShot;

        [XmlIgnore]
        public bool HomeTeamScoreSpecified => ActionType == XmlActionType.Goal || ActionType == XmlActionType.PenaltyShot;

        /// <summary>
        /// This flag is tied to HasValue, so the default that GetValueOrDefault supplies when no
        /// side is set is never written.
        /// </summary>
        [XmlIgnore]
        public bool PowerPlayHomeAwayValueSpecified => PowerPlayHomeAway.HasValue;

        [XmlIgnore]
        public bool HomeAwayValueSpecified => HomeAway.HasValue;
    }
}
