using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Timeouts;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml
{
    internal static class TimeoutTypeTranslator
    {
        /// <summary>
        /// Team and Media map directly. Any other value is reported as Media, never as Team.
        /// </summary>
        public static XmlTimeoutType Translate(TimeoutType timeoutType) =>
            timeoutType switch
            {
                TimeoutType.Team => XmlTimeoutType.Team,
                TimeoutType.Media => XmlTimeoutType.Media,
                _ => XmlTimeoutType.Media
            };
    }
}
