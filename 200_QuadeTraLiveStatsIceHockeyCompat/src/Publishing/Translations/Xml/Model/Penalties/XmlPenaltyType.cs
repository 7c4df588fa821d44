/*
 * Penalty categories serialized by their XmlEnum tokens; this is not a flags enum, so unlike
 * PenaltyFlag a value holds a single category.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Penalties
{
    public enum XmlPenaltyType
    {
        [XmlEnum("NONE")]
        None,

        [XmlEnum("MAJOR")]
        Major,

        [XmlEnum("MINOR")]
        Minor,

        /// <summary>
        /// The token starts with digits, so it cannot be the member name and is mapped here
        /// instead.
        /// </summary>
        [XmlEnum("10MINMISC")]
        TenMinutesMisconduct,

        [XmlEnum("GAMEMISC")]
        GameMisconduct,

        [XmlEnum("GROSSMISC")]
        GrossMisconduct,

        [XmlEnum("DISQ")]
        Disqualification,

        [XmlEnum("MATCH")]
        Match
    }
}
