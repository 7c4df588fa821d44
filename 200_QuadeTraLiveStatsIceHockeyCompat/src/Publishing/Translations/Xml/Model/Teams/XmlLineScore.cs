/*
 * Summarises a team's scoring by period: the preformatted line and shotline strings, the score and
 * shot totals, and one lineprd element for each entry in PeriodStatistics.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Teams
{
    public class XmlLineScore
    {
        [XmlAttribute(AttributeName = "periods")]
        public int PeriodsCount { get; set; }

        [XmlAttribute(AttributeName = "line")]
        public string Line { get; set; }

        [XmlAttribute(AttributeName = "score")]
        public int Score { get; set; }

        [XmlAttribute(AttributeName = "shotline")]
        public string ShotLine { get; set; }

        [XmlAttribute(AttributeName = "shots")]
        public int Shots { get; set; }

        /// <summary>
        /// These elements repeat directly under linescore with no wrapper element, and a null array
        /// writes none.
        /// </summary>
        [XmlElement(ElementName = "lineprd")]
        public XmlPeriodStatistics[] PeriodStatistics { get; set; }
    }
}
