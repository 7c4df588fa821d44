using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Venues;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml
{
    internal static class OfficialRoleTranslator
    {
        /// <summary>
        /// Referee stays Referee and Judge becomes Linesman. Every other role becomes None instead
        /// of being rejected.
        /// </summary>
        public static XmlOfficialRole Translate(OfficialRole role) =>
            role switch
            {
                OfficialRole.Referee => XmlOfficialRole.Referee,
                OfficialRole.Judge => XmlOfficialRole.Linesman,
                _ => XmlOfficialRole.None
            };
    }
}
