/*
 * Reports the game's live state as attributes: the current period, the clock as text and whether
 * the game is complete.
 */
using System.Xml.Serialization;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Common;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Statuses
{
    public class XmlStatus
    {
        [XmlAttribute(AttributeName = "period")]
        public int CurrentPeriod { get; set; }

        [XmlAttribute(AttributeName = "clock")]
        public string GameClock { get; set; }

        /// <summary>
        /// XmlIgnore keeps this out of the output, so its fixed No value is never written.
        /// </summary>
        [XmlIgnore]
        [XmlAttribute(AttributeName = "manualbox")]
        public XmlYesNo ManualBox => XmlYesNo.No;

        [XmlAttribute(AttributeName = "complete")]
        public XmlYesNo CompletedGame { get; set; }
    }
}
