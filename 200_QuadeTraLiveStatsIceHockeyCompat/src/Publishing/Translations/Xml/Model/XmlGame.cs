/*
 * Root object that XmlSerializer writes as the hkgame element of the XML game feed. Translators
 * fill its properties, and each property is written as an attribute, a single element or a wrapped
 * list. The generated attribute is computed from GeneratedDate rather than stored. HomeTeam and
 * AwayTeam are lookups over Teams for code that builds or reads the document, and they are not
 * serialized.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Common;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Goals;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.GoalieChanges;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.NonPlayingPlayers;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Penalties;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.PenaltyShots;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.PlayByPlays;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Shootouts;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Stars;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Statuses;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Teams;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Timeouts;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Venues;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Translators;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model
{
    [XmlRoot(ElementName = "hkgame")]
    public class XmlGame
    {
        [XmlAttribute(AttributeName = "source")]
        public string? Source { get; set; }

        [XmlAttribute(AttributeName = "version")]
        public string? Version { get; set; }

        /// <summary>
        /// Written as month/day/four-digit year from GeneratedDate. The setter exists because
        /// XmlSerializer only writes public properties that can be set. Any assignment throws, so
        /// the value can only come from GeneratedDate.
        /// </summary>
        [XmlAttribute(AttributeName = "generated")]
        public string? Generated
        {
            get => DateTimeTranslator.TranslateDate(GeneratedDate);

            // ReSharper disable once ValueParameterNotUsed
            set => throw new InvalidOperationException();
        }

        /// <summary>
        /// Kept out of the XML and read by Generated, so it must be set before the game is
        /// serialized.
        /// </summary>
        [XmlIgnore]
        internal DateTime GeneratedDate { get; set; }

        [XmlElement(ElementName = "venue")]
        public XmlVenue? Venue { get; set; }

        [XmlArray(ElementName = "stars")]
        [XmlArrayItem("star")]
        public XmlStar[]? Stars { get; set; }

        [XmlElement("status")]
        public XmlStatus? Status { get; set; }

        /// <summary>
        /// A plain XmlElement on an array writes each team as a repeated team element directly
        /// under hkgame. There is no wrapping list element, unlike the XmlArray lists.
        /// </summary>
        [XmlElement("team")]
        public XmlTeam[]? Teams { get; set; }

        [XmlArray("scores")]
        [XmlArrayItem("score")]
        public XmlGoal[]? Scores { get; set; }

        [XmlArray("penalties")]
        [XmlArrayItem("pen")]
        public XmlPenalty[]? Penalties { get; set; }

        [XmlArray("goaliechanges")]
        [XmlArrayItem("goaliechange")]
        public XmlGoalieChange[]? GoalieChanges { get; set; }

        [XmlArray("shootouts")]
        [XmlArrayItem("shootout")]
        public XmlShootoutShot[]? ShootoutShots { get; set; }

        [XmlArray("penshots")]
        [XmlArrayItem("penshot")]
        public XmlPenaltyShot[]? PenaltyShots { get; set; }

        [XmlArray(ElementName = "timeouts")]
        [XmlArrayItem("timeout")]
        public XmlTimeout[]? Timeouts { get; set; }

        [XmlElement(ElementName = "dnps")] //dnps -> did not play
        public XmlTeamNotPlayingPlayers? TeamsNotPlayingPlayers { get; set; }

        [XmlElement(ElementName = "plays")]
        public XmlPlayByPlay? PlayByPlay { get; set; }

        /// <summary>
        /// Returns the first team marked Home, or null if no team is. Teams must be set before this
        /// is read.
        /// </summary>
        [XmlIgnore]
        public XmlTeam? HomeTeam => Teams.FirstOrDefault(t => t.HomeAway == XmlHomeAway.Home);

        /// <summary>
        /// Does the same lookup for the Away side. If several teams share a side, only the first is
        /// returned.
        /// </summary>
        [XmlIgnore]
        public XmlTeam? AwayTeam => Teams.FirstOrDefault(t => t.HomeAway == XmlHomeAway.Away);
    }
}
