/*
 * Describes a game's header: the ids and names of both teams, the date, location, start and end
 * times, attendance and yes/no flags, plus officials, rules and notes. Date and time attributes
 * are computed at write time by DateTimeTranslator from two internal DateTime values, and several
 * attributes are fixed constants. Every computed attribute has a throwing setter, so this model
 * only writes XML.
 */
using System;
using System.Xml.Serialization;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Common;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Translators;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Venues
{
    public class XmlVenue
    {
        [XmlAttribute(AttributeName = "gameid")]
        public int GameId { get; set; }

        [XmlAttribute(AttributeName = "visid")]
        public string AwayTeamId { get; set; }

        [XmlAttribute(AttributeName = "visname")]
        public string AwayTeamName { get; set; }

        [XmlAttribute(AttributeName = "homeid")]
        public string HomeTeamId { get; set; }

        [XmlAttribute(AttributeName = "homename")]
        public string HomeTeamName { get; set; }

        /// <summary>
        /// The date and start attributes both come from the same ScheduledOn value, one through
        /// TranslateDate and one through TranslateTime.
        /// </summary>
        [XmlAttribute(AttributeName = "date")]
        public string ScheduledOnString
        {
            get => DateTimeTranslator.TranslateDate(ScheduledOn);
            set => throw new InvalidOperationException();
        }

        /// <summary>
        /// Internal members are not serialized, so this value reaches the output only through the
        /// date and start attributes.
        /// </summary>
        [XmlIgnore]
        internal DateTime ScheduledOn { get; set; }

        [XmlAttribute(AttributeName = "location")]
        public string Location { get; set; }

        [XmlAttribute(AttributeName = "start")]
        public string GameStartTimeString
        {
            get => DateTimeTranslator.TranslateTime(ScheduledOn);
            set => throw new InvalidOperationException();
        }

        /// <summary>
        /// GameEndTime is nullable and is passed to TranslateTime as it is, so the text for a
        /// missing end time is whatever that translator returns.
        /// </summary>
        [XmlAttribute(AttributeName = "end")]
        public string GameEndTimeString
        {
            get => DateTimeTranslator.TranslateTime(GameEndTime);
            set => throw new InvalidOperationException();
        }

        [XmlIgnore]
        internal DateTime? GameEndTime { get; set; }

        [XmlAttribute(AttributeName = "attend")]
        public int Attendance { get; set; }

        [XmlAttribute(AttributeName = "sellout")]
        public XmlYesNo Sellout { get; set; }

        [XmlAttribute(AttributeName = "leaguegame")]
        public XmlYesNo LeagueGame { get; set; }

        [XmlAttribute(AttributeName = "neutralgame")]
        public XmlYesNo NeutralGame { get; set; }

        /// <summary>
        /// Fixed at No, whatever the start time is.
        /// </summary>
        [XmlAttribute(AttributeName = "nitegame")]
        public XmlYesNo NightGame {
            get => XmlYesNo.No;

            set => throw new InvalidOperationException();
        }

        [XmlAttribute(AttributeName = "postseason")]
        public XmlYesNo PostSeasonGame { get; set; }

        /// <summary>
        /// Returns null, and XmlSerializer writes no attribute for a null string, so schednote
        /// never appears.
        /// </summary>
        [XmlAttribute(AttributeName = "schednote")]
        public string ScheduleNote
        {
            get => null;
            set => throw new InvalidOperationException();
        }

        [XmlArray(ElementName = "officials")]
        [XmlArrayItem("official")]
        public XmlOfficial[] Officials { get; set; }

        [XmlElement(ElementName = "rules")]
        public XmlRules Rules { get; set; }

        /// <summary>
        /// Returns a fresh empty array on each read, which writes a notes element with no children.
        /// </summary>
        [XmlArray(ElementName = "notes")]
        public XmlNote[] Notes
        {
            get => new XmlNote[0];
            set => throw new InvalidOperationException();
        }
    }
}
