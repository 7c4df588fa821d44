/*
 * Records one timeout as attributes: the side, team code, period, elapsed clock and type, with the
 * side optional.
 */
using System;
using System.Xml.Serialization;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Common;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Timeouts
{
    public class XmlTimeout
    {
        /// <summary>
        /// The nullable side drives the output. XmlSerializer checks TeamAdvantageValueSpecified
        /// and drops the vh attribute when this is null.
        /// </summary>
        [XmlIgnore]
        public XmlHomeAway? TeamAdvantage { get; set; }

        [XmlAttribute(AttributeName = "vh")]
        public XmlHomeAway TeamAdvantageValue
        {
            // When the side is null, GetValueOrDefault yields the enum default, but the Specified
            // check keeps that value from being written.
            get => TeamAdvantage.GetValueOrDefault();
            set => throw new InvalidOperationException();
        }

        [XmlAttribute(AttributeName = "id")]
        public string TeamShortCode { get; set; }

        [XmlAttribute(AttributeName = "prd")]
        public int PeriodNumber { get; set; }

        [XmlAttribute(AttributeName = "time")]
        public string GameClockElapsed { get; set; }

        [XmlAttribute(AttributeName = "type")]
        public XmlTimeoutType Type { get; set; }

        [XmlIgnore]
        public bool TeamAdvantageValueSpecified => TeamAdvantage.HasValue;
    }
}
