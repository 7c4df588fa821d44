/*
 * Converts a play-by-play action type to the XML action type with the same member name, and falls
 * back to Unknown when no such name exists.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.PlayByPlays;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml
{
    internal static class ActionTypeTranslator
    {
        public static XmlActionType Translate(ActionType actionType)
        {
            // Matching uses the exact member name and is case-sensitive.
            return System.Enum.TryParse<XmlActionType>(actionType.ToString(), out var xmlActionType)
                ? xmlActionType
                : XmlActionType.Unknown;
        }
    }
}
