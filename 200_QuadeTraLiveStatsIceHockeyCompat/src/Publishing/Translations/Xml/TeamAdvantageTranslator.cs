/*
 * Converts the domain team side to the XML home/away value.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Common;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml
{
    internal static class TeamAdvantageTranslator
    {
        /// <summary>
        /// Only Away maps to Away; Home and any other value map to Home.
        /// </summary>
        public static XmlHomeAway Translate(TeamAdvantage teamAdvantage) =>
            teamAdvantage == TeamAdvantage.Away
                ? XmlHomeAway.Away
                : XmlHomeAway.Home;

        /// <summary>
        /// In this nullable overload, null stays null and any value goes through the overload
        /// above.
        /// </summary>
        public static XmlHomeAway? Translate(TeamAdvantage? teamAdvantage) =>
            teamAdvantage.HasValue
                ? Translate(teamAdvantage.Value)
                : default(XmlHomeAway?);
    }
}
