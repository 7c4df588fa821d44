/*
 * Holds game setup and context, written as the venue element of XmlGame. Officials and notes are
 * wrapped lists, rules and show are single child elements, and everything else is an attribute.
 * Dates, times, duration and attendance are kept as strings exactly as given, so nothing here
 * parses or checks them.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class Venue
    {
        /// <summary>
        /// XmlArray writes a wrapper element holding one item element per entry, for example
        /// officials containing official elements.
        /// </summary>
        [XmlArray(ElementName = "officials")]
        [XmlArrayItem("official")]
        public Official[] Officials { get; set; }

        [XmlArray(ElementName = "notes")]
        [XmlArrayItem("note")]
        public Note[] Notes { get; set; }

        [XmlElement(ElementName = "rules")]
        public Rules Rules { get; set; }

        [XmlElement(ElementName = "show")]
        public ShowRules ShowingRules { get; set; }

        [XmlAttribute(AttributeName = "gameid")]
        public string GameId { get; set; }

        /// <summary>
        /// visid and visname map to the Away properties. These ids and names are carried separately
        /// from the Team entries, and nothing here checks that they agree.
        /// </summary>
        [XmlAttribute(AttributeName = "visid")]
        public string AwayTeamId { get; set; }

        [XmlAttribute(AttributeName = "visname")]
        public string AwayTeamName { get; set; }

        [XmlAttribute(AttributeName = "homeid")]
        public string HomeTeamId { get; set; }

        [XmlAttribute(AttributeName = "homename")]
        public string HomeTeamName { get; set; }

        [XmlAttribute(AttributeName = "date")]
        public string GameStartDate { get; set; }

        [XmlAttribute(AttributeName = "location")]
        public string Location { get; set; }

        [XmlAttribute(AttributeName = "stadium")]
        public string Stadium { get; set; }

        [XmlAttribute(AttributeName = "start")]
        public string GameStartTime { get; set; }

        [XmlAttribute(AttributeName = "end")]
        public string GameEndTime { get; set; }

        [XmlAttribute(AttributeName = "duration")]
        public string GameDuration { get; set; }

        [XmlAttribute(AttributeName = "attend")]
        public string Attendance { get; set; }

        /// <summary>
        /// The YesNo flags and WeatherCondition are enums written in the form their types define.
        /// Unlike weather, the YesNo attributes are always written.
        /// </summary>
        [XmlAttribute(AttributeName = "leaguegame")]
        public YesNo LeagueGame { get; set; }

        [XmlAttribute(AttributeName = "neutralgame")]
        public YesNo NeutralGame { get; set; }

        [XmlAttribute(AttributeName = "nitegame")]
        public YesNo NightGame { get; set; }

        [XmlAttribute(AttributeName = "postseason")]
        public YesNo PostSeasonGame { get; set; }

        [XmlAttribute(AttributeName = "schednote")]
        public string ScheduleNote { get; set; }

        [XmlAttribute(AttributeName = "weather")]
        public WeatherCondition WeatherCondition { get; set; }

        /// <summary>
        /// The serializer leaves the weather attribute out while the value is None.
        /// </summary>
        [XmlIgnore]
        public bool WeatherConditionSpecified => WeatherCondition != WeatherCondition.None;
    }
}
