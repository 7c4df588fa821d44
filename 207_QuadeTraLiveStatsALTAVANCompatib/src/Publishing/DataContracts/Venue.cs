/*
 * The venue element: officials and notes as wrapped lists, a rules child, and attributes for game
 * identity, teams, date and time, location, attendance and game flags. GameSet starts at 1, so an
 * unset venue still writes gameset="1".
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Xml.Serialization;

    public class Venue
    {
        /// <summary>
        /// XmlArray with XmlArrayItem writes an officials wrapper holding one official per entry,
        /// unlike the unwrapped team array on Game; a null array writes no wrapper.
        /// </summary>
        [XmlArray(ElementName = "officials")]
        [XmlArrayItem("official")]
        public Official[] Officials { get; set; }

        [XmlElement(ElementName = "rules")]
        public Rules Rules { get; set; }

        /// <summary>
        /// Notes follow the same wrapped pattern, giving a notes element containing note children.
        /// </summary>
        [XmlArray(ElementName = "notes")]
        [XmlArrayItem("note")]
        public Note[] Notes { get; set; }

        [XmlAttribute(AttributeName = "gameid")]
        public string GameId { get; set; }

        [XmlAttribute(AttributeName = "visid")]
        public string AwayTeamId { get; set; }

        [XmlAttribute(AttributeName = "visname")]
        public string AwayTeamName { get; set; }

        [XmlAttribute(AttributeName = "homeid")]
        public string HomeTeamId { get; set; }

        [XmlAttribute(AttributeName = "homename")]
        public string HomeTeamName { get; set; }

        /// <summary>
        /// The date and the start and end times are plain strings, so their format is whatever the
        /// caller assigns.
        /// </summary>
        [XmlAttribute(AttributeName = "date")]
        public string GameStartDate { get; set; }

        [XmlAttribute(AttributeName = "location")]
        public string Location { get; set; }

        [XmlAttribute(AttributeName = "arena")]
        public string Arena { get; set; }

        [XmlAttribute(AttributeName = "start")]
        public string GameStartTime { get; set; }

        [XmlAttribute(AttributeName = "end")]
        public string GameEndTime { get; set; }

        [XmlAttribute(AttributeName = "duration")]
        public string Duration { get; set; }

        [XmlAttribute(AttributeName = "attend")]
        public string Attendance { get; set; }

        [XmlAttribute(AttributeName = "schednote")]
        public string ScheduleNote { get; set; }

        /// <summary>
        /// The four game flags use YesNo and have no DefaultValue, so each one is always written.
        /// </summary>
        [XmlAttribute(AttributeName = "leaguegame")]
        public YesNo LeagueGame { get; set; }

        [XmlAttribute(AttributeName = "neutralgame")]
        public YesNo NeutralGame { get; set; }

        [XmlAttribute(AttributeName = "nitegame")]
        public YesNo NightGame { get; set; }

        [XmlAttribute(AttributeName = "postseason")]
        public YesNo PostSeasonGame { get; set; }

        [XmlAttribute(AttributeName = "gameset")]
        public int GameSet { get; set; } = 1;
    }
}
